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
		UnloadPlugin = 222
	}
}
