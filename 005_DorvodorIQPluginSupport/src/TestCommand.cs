using System.Linq;

namespace Dorvodor.IQ.PluginSupport
{
	/// <summary>
	/// This enumeration used in the TestResultMessage class to parse the messages sent by 
	/// the diagnostic plugin.
	/// </summary>
	public enum TestCommand
	{
		/// <summary>Tester Pressent Msg received containing updated port states as defined by this
		/// enumeration.</summary>
		MessageDraw = 200,
		/// <summary>Test Mode Started message received and is sent to Gui Thread.</summary>
		StartTest = 201,
		/// <summary>Test Mode Ended</summary>
		EndTest = 202,
		/// <summary>Error sending message discovered in VDS if the receiver logged on.  Supports
		/// error recovery.</summary>
		SendMessageError = 203,
		/// <summary>Quit Test Button Clicked message from Vds.</summary>
		QuitTestButtonClicked = 204,
		/// <summary>Response sent by plugin to end test message from Vds.</summary>
		EndTestResponse = 205,
		/// <summary>Update completed successfully message from Vds.</summary>
		UpdateSuccess = 206,
		/// <summary>Start Test Mode button clicked from Vds.</summary>
		StartTestButtonClicked = 207,
		/// <summary>Set Labet of plugin Dialog from Vds.</summary>
		SetLabel = 208,
		/// <summary>Set Back Color of plugin Dialog from Vds.</summary>
		SetBackColor = 209,
		/// <summary>Show Exit Message when Vds exiting a test session.</summary>
		ShowExitMessage = 210,
		/// <summary>Save Result to Vds.</summary>
		SaveResult = 211,
		/// <summary>Abort test session.</summary>
		AbortTest = 212,
		/// <summary>Display a yes/no dialog to Gui and waiting for response from the user.</summary>
		ShowCautionDialog = 213,
		/// <summary>Programming is complete on vehicle, but still need to reset.</summary>
		ProgrammingComplete = 214,
		/// <summary>Stop the IVN Test session started from the plugin.</summary>
		StopTest = 215,
		/// <summary>Draw test result message that doesn't have any User Interaction.</summary>
		MessageDrawNoUiResponse = 216,
		/// <summary>Update Failure.</summary>
		UpdateFailure = 217,
		/// <summary>Show Vdsid Picture in Plugin Dialog.</summary>
		SetPicVdsid = 218,
		/// <summary>Load plugin.</summary>
		LoadPlugin = 221,
		/// <summary>Unload plugin.</summary>
		UnloadPlugin = 222,

		// Names the callers use. GenericLampTestView gives 103, 107, 208, 209 and 210 in its
		// comments. OpenRequest is the 201 that GuiExtensionService hands to the plug-in, which
		// starts the test on 201; Data is the 202 it hands on, which the plug-in answers as the end
		// of a yard test with CloseYardControlTest; the dynamic open and close load and unload the
		// plug-in. The code gives no values for the others: each stands for the command above whose
		// meaning it shares.
		SetInstructionText = 103,
		SetControlsEnabled = 107,
		SetInstructionTextNoOverride = 208,
		AllowingHardwareUninitialization = 209,
		SetDoNotDisplayNoExit = 210,
		// A progress-bar test's instructions shown on Start: a code of its own, as its view sets its
		// label on 103.
		AdditionalInstructions = 219,
		OpenRequest = StartTest,
		Data = EndTest,
		OpenDynamicResponse = LoadPlugin,
		CloseDynamicResponse = UnloadPlugin,
		CloseYardControlTest = EndTestResponse,
		CloseResponse = EndTestResponse,
		CloseRequest = StopTest,
		CloseEvent = QuitTestButtonClicked,
		CloseSafetyLockTest = AbortTest,

		Start = StartTest,
		StartSpecialTest = StartTest,
		TestStartMessage = StartTest,
		NotifyStartTest = StartTest,
		NewTest = StartTest,
		PDU_START_TEST = StartTest,
		SEND_MESSAGE_START = StartTest,
		START_SUCCESS = StartTest,
		START_TEST = StartTestButtonClicked,
		START_TEST_REQUEST = StartTestButtonClicked,
		GenericTestStart = StartTestButtonClicked,
		NumericTick_START = StartTestButtonClicked,
		CompressionStart = StartTestButtonClicked,
		AcknowledgeStartOfTest = StartTestButtonClicked,
		AppStarted = StartTestButtonClicked,
		SpecialTestComplete = EndTest,
		TestCompleted = EndTest,
		TEST_COMPLETE = EndTest,
		TestEndRequest = EndTest,
		PDU_END_TEST = EndTest,
		DATAPOINT_HAS_COMPLETED = EndTest,
		Success = UpdateSuccess,
		TEST_UPDATE_SUCCESS = UpdateSuccess,
		UPDATE_REQUEST = UpdateSuccess,
		SEND_MESSAGE_UPDATE = UpdateSuccess,
		TestResponseMessage = UpdateSuccess,
		ExecuteRoutineReturnCode = UpdateSuccess,
		SendMessageResponse = UpdateSuccess,
		PASSIVE_UPDATE_REQUEST = MessageDrawNoUiResponse,
		Failure = UpdateFailure,
		TEST_UPDATE_FAILURE = UpdateFailure,
		START_FAILURE = UpdateFailure,
		CompleteFailure = UpdateFailure,
		XVDS_SEND_ERROR = SendMessageError,
		COMMAND_SEND_MESSAGE_ERROR = SendMessageError,
		SendMessageResponseError = SendMessageError,
		QuitTest = QuitTestButtonClicked,
		QuitTestSpecial = QuitTestButtonClicked,
		QuitActiveApp = QuitTestButtonClicked,
		QUIT_TEST = QuitTestButtonClicked,
		NumericTick_QUIT = QuitTestButtonClicked,
		StopSpecialTest = StopTest,
		EndSpecialTest = StopTest,
		STOP_RESET_TEST = StopTest,
		STOP_TEST_REQUEST = StopTest,
		NumericTick_STOP = StopTest,
		CompressionStop = StopTest,
		Cancel = AbortTest,
		UserDenied = AbortTest,
		TestCancelledByUser = AbortTest,
		DisplayMessageOnExit = ShowExitMessage,
		CommitConfiguration = SaveResult,
		CalibrationDatapointSelectItem = SaveResult,
		CalibrationDatapointSelectItemResponse = SaveResult,
		ExecuteRoutine = SaveResult,
		ENUM = SaveResult,
		RequestNewGearSelection = SaveResult,
		REQUEST_MESSAGE_DATAPOINTS = MessageDraw,
		PassMessageToVehicleAppPlugin = MessageDraw,
		ConnectResponse = MessageDraw,
		RESET_ENGINE_REQUEST = MessageDraw,
	}
}
