/*
 * Drives a procedural-test screen from '§'-separated messages sent by a module. ParseMessage reads
 * the numeric type in the first field and hands the rest of the fields to a handler, which updates
 * the view and often replies with SendMessageResponse. An initialize message must come first,
 * because it creates the test datapoint, records the test ID, shows and subscribes the associated
 * datapoints and starts listening for datapoint updates. Button clicks on the view go the other
 * way, as start, stop/reset or quit commands sent to the module. A System.Threading.Timer counts
 * seconds up or down for the view, and Dispose detaches handlers, unsubscribes datapoints and
 * stops that timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.IQ.PluginSupport;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Common;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Presenter.Plugin.Base.Model;

namespace Dorvodor.Presenter.Generic.Presenters
{
  /// <summary>
  /// Holds the state of one test run. View changes made from module messages and timer ticks are
  /// wrapped in RootWorkItem.Invoke, while module and timer state is changed on the calling thread.
  /// </summary>
  public class ProceduralTestsPresenter : IGenericPresenter, IDisposable
  {
    /// <summary>
    /// Message type handled by HandleSetLabelCommand; ParseMessage compares it with the first
    /// field, just as it does with the DvdConstants types.
    /// </summary>
    private const short SetLabelCommand = 208;

    private Module module = null;
    private Datapoint datapoint;
    private IProceduralTestsView view;
    /// <summary>
    /// Replaced on each subscribe request, emptied by an unsubscribe request, and set to null by
    /// Dispose when it had entries.
    /// </summary>
    private IList<Datapoint> subscribedDps = new List<Datapoint>();
    /// <summary>
    /// Parameter datapoints passed to the constructor; GetAssociatedParameters shows all of them.
    /// </summary>
    private IList<Datapoint> associatedDps = new List<Datapoint>();

    /// <summary>
    /// Taken from the fifth field of the initialize message; used by the info screen and to choose
    /// between Stop and Continue when action is required.
    /// </summary>
    private int testID;
    private string infoText= string.Empty;
    private bool quitBtnClicked;
    /// <summary>
    /// Total for the running timer. timerRemainingSecond counts down from it to 0, or in count-up
    /// mode holds the elapsed seconds from 0 up to it.
    /// </summary>
    private int timerTotalSecond;
    private int timerRemainingSecond;

    System.Threading.Timer timer;
    TimerCounterSetting timerCounter;

    /// <summary>
    /// Wires five view events. The test datapoint stays null until an initialize message is parsed,
    /// so Start and info clicks rely on that message having arrived.
    /// </summary>
    public ProceduralTestsPresenter(Module module, IProceduralTestsView view, string infoHTML, List<Datapoint> parameters)
    {
      this.module = module;
      this.view = view;
      quitBtnClicked = false;
      infoText = infoHTML;
      associatedDps = parameters;

      view.StartTestButtonClicked += new EventHandler(StartTestBtnClicked);
      view.QuitTestButtonClicked += new EventHandler(QuitTestBtnClicked);
      view.SubscribeAssociatedDataPoints += new EventHandler(SubscribeAssociatedDPs);
      view.UnsubscribeAssociatedDatapoints += new EventHandler(UnsubscribeAssosicatedDPs);
      view.ShowInfoText += new EventHandler(view_ShowInfoText);
    }

    private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
    {
      // Refreshes the decoded and raw values, the color and three thresholds of the received
      // datapoint before handing it to the view through RootWorkItem.Invoke.
      e.Datapoint.UpdateAttributes(DatapointAttributes.DecodedValue | DatapointAttributes.RawValue | DatapointAttributes.Color 
        | DatapointAttributes.Threshold1 | DatapointAttributes.Threshold2 | DatapointAttributes.Threshold3 );
      RootWorkItem.Invoke(new Action(() => view.UpdateDatapointValues(e.Datapoint)));
    }

    private void view_ShowInfoText(object sender, EventArgs e)
    {
      //Show the view.
      InfoTextModel i = new InfoTextModel() { Html = infoText , TestId = testID, TestName = datapoint.LongDescription};
      // The model carries the HTML from the constructor, the test ID and the test datapoint's long
      // description, so datapoint must already be set by an initialize message.
      ApplicationController.NavigateTo("view:infoscreenview", i);
    }

    private void StartTestBtnClicked(object sender, EventArgs e)
    {
      // The one Start button has several roles, chosen by its current text: Abort, Stop, or
      // otherwise (Start or Continue) sending a start command.
      if (view.StartButtonText == Resources.AbortButton)
        HandleAbortButtonClick();
      else if (view.StartButtonText == Resources.StopButton)
        HandleStopButtonClick();
      else
      {
        string s = string.Empty;
        int testType = 0;
        bool sendStartMsg = true;
        view.StartButtonEnabled = false;
        view.UpdateStatus(string.Format("{0} {1}", datapoint.LongDescription, Resources.TestInProgress));
        view.UpdatePinWheel(true);
        view.TimerValue = string.Empty;

        if (sendStartMsg == true)
        {
          // With {0:d} the enum is written as its decimal value, so the payload is that number, §,
          // test type 0 and a closing §.
          s = String.Format("{0:d}§{1:d}§", TestCommand.START_TEST, testType);
          module.SendMessageResponse(DvdConstants.MSG_SUCCESS, s);
        }
      }
    }

    private void HandleAbortButtonClick()
    {
      // Abort only raises the module's abort flag and sends no message; the button stays disabled
      // until a status, label or message-box message enables it again.
      module.SetAbortFlag(true);

      view.StartButtonText = Resources.StartButton;
      view.StartButtonEnabled = false;
      if (timer != null)
        timer.Dispose();
    }

    private void HandleStopButtonClick()
    {
      // Stop enables Start again at once, stops the counter and tells the module to stop and
      // reset.
      view.StartButtonText = Resources.StartButton;
      view.StartButtonEnabled = true;
      if (timer != null)
        timer.Dispose();

      string s = String.Format("{0:d}§", TestCommand.STOP_RESET_TEST);

      module.SendMessageResponse(DvdConstants.MSG_SUCCESS, s);
    }

    private void QuitTestBtnClicked(object sender, EventArgs e)
    {
      // Sends only the quit command; the view is not changed here.
      string s = String.Format("{0:d}§", TestCommand.QUIT_TEST);
      module.SendMessageResponse(DvdConstants.MSG_SUCCESS, s);
    }

    public int GetAssociatedParameters(int associatedCatId)
    {
      // Copies the associated datapoints into a new list, refreshes their descriptions and shows
      // them. The returned count decides whether the initialize handler subscribes them.
      IList<Datapoint> parameterList = new List<Datapoint>();

      foreach (Datapoint dp in associatedDps)
      {
        parameterList.Add(dp);
      }

      foreach (Datapoint d in parameterList)
      {
        d.UpdateDescriptions();
        d.UpdateAttributes(DatapointAttributes.LongDescription | DatapointAttributes.ShortDescription);
      }
      RootWorkItem.Invoke(new Action(() => view.ShowParameters(parameterList)));
      return parameterList.Count;
    }

    private void SubscribeAssociatedDPs(object sender, EventArgs e)
    {
      // The list is read through view.Invoke, and subscribedDps is replaced by whatever the view
      // returns.
      view.Invoke(new System.Action(() => subscribedDps = view.GetDatapointsToSubscribe()));
      if (subscribedDps.Count > 0)
      {
        List<Datapoint> dpList = new List<Datapoint>();
        foreach (Datapoint dp in subscribedDps)
        {
          // Datapoints the module already has are skipped, and subscribedDps then keeps only the
          // ones subscribed here, so a later unsubscribe leaves the others subscribed.
          if (!(module.SubscribedDatapoints).Contains(dp))
          {
            dpList.Add(dp);
            dp.UpdateAttributes(DatapointAttributes.LongDescription | DatapointAttributes.ShortDescription);
            Datapoint current = dp;
            RootWorkItem.Invoke(new Action(() => view.UpdateDatapointValues(current)));
          }
        }
        // All new datapoints are subscribed in one call, even when dpList is empty because the
        // module already had every one.
        module.SubscribeDatapoints(dpList);
        subscribedDps = dpList;
      }
    }

    private void UnsubscribeAssosicatedDPs(object sender, EventArgs e)
    {
      // The null check covers the state after Dispose, which may set the list to null.
      if (subscribedDps != null && subscribedDps.Count > 0)
      {
        module.UnsubscribeDatapoints(subscribedDps);
        subscribedDps.Clear();
      }
      // When the quit flag is set, the parameterless overload is also called, after the
      // presenter's own datapoints.
      if (quitBtnClicked)
        module.UnsubscribeDatapoints();
    }

    private void HandleStartSpecialTestMessage(String[] subString)
    {
      // Fields from index 2 are the test datapoint ID, the associated category ID and the test ID;
      // uint.Parse and int.Parse throw if any of them is missing or not numeric.
      int index = 2;
      uint testDatapointID = uint.Parse(subString[index++]);
      datapoint = module.CreateDatapoint(testDatapointID);
      datapoint.UpdateDescriptions();

      RootWorkItem.Invoke(new Action(() => view.TestName = datapoint.LongDescription));

      int associatedCatId = int.Parse(subString[index++]);
      testID = int.Parse(subString[index++]);
      // Subscription happens only when there are parameters. SubscribeAssociatedDPs is called
      // directly, so it still reads the view's list through view.Invoke.
      int noOfParameters = GetAssociatedParameters(associatedCatId);
      if (noOfParameters > 0)
        SubscribeAssociatedDPs(null,null);
        
      // The info button is shown only when the constructor received non-empty HTML.
      RootWorkItem.Invoke(new Action(() => view.InfoButtonVisible = !string.IsNullOrEmpty(infoText)));
      
      // The datapoint handler is attached here, not in the constructor, so values reach the view
      // only after initialization; DetachEventHandlers removes it.
      module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);

      RootWorkItem.Invoke(new Action(() => view.DoFinalControlChanges()));
    }

    /// <summary>
    /// Status text for Pass when the message carries none; it is virtual, so a subclass can return
    /// its own.
    /// </summary>
    public virtual string GetTestCompletedMessage()
    {
      return Resources.TestCompleted;
    }

    private void HandleUpdateSuccess(String[] subString)
    {
      // Field 2 is the numeric status, and an empty or absent field gives 0; field 3, when
      // present, is the text to show. For example, fields type, x, empty, Ready give status 0 and
      // text Ready, and no reply is sent because 0 fails the range check at the end.
      int index = 2;
      int testStatus = 0;
      string specialTestStatus = string.Empty;
      string status = string.Empty;

      if (index < subString.Length)
      {
        status = subString[index++];
        if (!String.IsNullOrEmpty(status))
        {
          testStatus = int.Parse(status);
        }
      }
      if (subString.Length >= 4)
      {
        specialTestStatus = subString[index++];
      }
      
      bool pinWheelAnimation = false;

      switch ((TestStatus)testStatus)
      {
        case TestStatus.Pass:
          RootWorkItem.Invoke(new Action(() => view.StartButtonText = Resources.StartButton));
          if (String.IsNullOrEmpty(specialTestStatus))
            specialTestStatus = GetTestCompletedMessage();
          pinWheelAnimation = false;
          break;

        case TestStatus.InputResult:
          RootWorkItem.Invoke(new Action(() => view.StartButtonText = Resources.StartButton));
          break;

        case TestStatus.StartTest:
          if (String.IsNullOrEmpty(specialTestStatus))
            specialTestStatus = Resources.TestInProgress;
          pinWheelAnimation = true;
          break;

        case TestStatus.WaitForEngine:
          // Unlike the other cases, any text from the message is replaced here.
          specialTestStatus = Resources.TestWaitForIncreasedEngineSpeed;
          pinWheelAnimation = true;
          break;

        case TestStatus.ActionRequired:     //Action Required
          pinWheelAnimation = false;
          RootWorkItem.Invoke(new Action(() =>
            {
              // For test IDs 38 and 40 the button becomes Stop, which HandleStopButtonClick
              // handles; for other tests it becomes Continue, which sends a new start command.
              if (testID == 38 || testID == 40)
              {
                view.StartButtonText = Resources.StopButton;
                view.StartButtonEnabled = true;
              }
              else
              {
                view.StartButtonText = Resources.ContinueButton;
                view.StartButtonEnabled = true;
              }
            }));
          break;

        case TestStatus.TestCompleted:
          pinWheelAnimation = false;
          RootWorkItem.Invoke(new Action(() =>
            {
              view.StartButtonText = Resources.StartButton;
              view.StartButtonEnabled = true;
            }));

          if (String.IsNullOrEmpty(specialTestStatus))
            specialTestStatus = Resources.TestCompleted;
          break;

        default:
          if (String.IsNullOrEmpty(specialTestStatus))
            specialTestStatus = Resources.TestCompleted;
          pinWheelAnimation = false;
          break;
      }

      // Every status update stops the running counter, whatever the status is.
      if (timer != null)
        timer.Dispose();

      RootWorkItem.Invoke(new Action(() =>
          {
            view.UpdatePinWheel(pinWheelAnimation);
            view.UpdateStatus(specialTestStatus);
            view.QuitButtonEnabled = true;
          }));

      // Replies only for statuses 1 to 14; status 0 (for example from an empty field) and statuses
      // of 15 or more get no reply.
      if ((int)testStatus > 0 && (int)testStatus < 15)
        module.SendMessageResponse(DvdConstants.MSG_SUCCESS, DvdConstants.DVD_SUCCESS_RESPONSE);
    }

    private void HandleUpdateFailure(String[] subString)
    {
      // Same field layout as a success update, but there is never a reply. When the text field is
      // empty, a default text is chosen from the status, falling back to the failed text.
      int index = 2;
      int testStatus = 0;
      string specialTestStatus = string.Empty;
      string result = string.Empty;

      if (index < subString.Length)
      {
        result = subString[index++];
        if (!String.IsNullOrEmpty(result))
        {
          testStatus = int.Parse(result);
        }
      }
      if (subString.Length > 3)
      {
        specialTestStatus = subString[index++];
      }

      //If there was not special status message from csv then use default for fail
      if (String.IsNullOrEmpty(specialTestStatus))
      {
        switch ((TestStatus)testStatus)
        {
          case TestStatus.NotStarted:
            specialTestStatus = Resources.TestNotStarted;
            break;
          case TestStatus.Abort:
            specialTestStatus = Resources.TestAborted;
            break;
          case TestStatus.Failed:
            specialTestStatus = Resources.TestFailed;
            break;
          case TestStatus.IncorrectCondition:
            specialTestStatus = Resources.TestIncorrectConditions;
            break;
          case TestStatus.InvalidTest:
            specialTestStatus = Resources.TestNotSupported;
            break;
          case TestStatus.UnknownResult:
            specialTestStatus = Resources.TestUnKnownResult;
            break;
          case TestStatus.NoResponseOnCAN:
            specialTestStatus = Resources.TestNoResponseFromECU;
            break;
          case TestStatus.ConnectionInterruption:
            specialTestStatus = Resources.TestConnectionInterruption;
            break;
          default:
            specialTestStatus = Resources.TestFailed;
            break;
        }
      }

      if (timer != null)
        timer.Dispose();

      RootWorkItem.Invoke(new Action(() =>
        {
          view.UpdatePinWheel(false);
          view.UpdateStatus(specialTestStatus);
          view.QuitButtonEnabled = true;
          // After a connection interruption Start stays disabled; any other failure enables it
          // again with the Start text.
          view.StartButtonEnabled = (testStatus == (int)TestStatus.ConnectionInterruption) ? false : true;
          view.StartButtonText = Resources.StartButton;
        }));
    }

    private void HandleSetLabelCommand(String[] subString)
    {
      int index = 2;
      // Field 2 is the label type, and for 0x69 field 3 is a button text ID. For example, ID 3
      // gives Continue, so Start is enabled and Quit disabled; ID 0 gives Start, so Start is
      // disabled and Quit enabled. An unknown ID gives an empty text, which does not equal Start
      // and so enables the button.
      int labelType = int.Parse(subString[index++]);
      string buttonText;
      bool startBtnState;
      switch (labelType)
      {
        case 0x69:
          int buttonTextType = int.Parse(subString[index++]);
          buttonText = GetTextForStartButton(buttonTextType);
          startBtnState = (buttonText.CompareTo(Resources.StartButton) == 0) ? false : true;
          RootWorkItem.Invoke(new Action(() =>
            {
              view.StartButtonText = buttonText;
              view.StartButtonEnabled = startBtnState;
              view.QuitButtonEnabled = !startBtnState;
            }));
          break;

        case 0x6a:
          //timeout
          break;
      }
      // A reply is sent for every label type, including 0x6a and unknown ones.
      module.SendMessageResponse(DvdConstants.MSG_SUCCESS, DvdConstants.DVD_SUCCESS_RESPONSE);
    }

    public void ParseMessage(string message)
    {
      short messageType = 0;

      message.TrimEnd('§');
      String[] subString = message.Split('§');
      // Field 0 must parse as a short, or short.Parse throws before any handler runs.
      messageType = short.Parse(subString[0]);

      // Types with no case, and REQUEST_INPUT and SEND_DATA, are ignored without a reply.
      switch (messageType)
      {
        case DvdConstants.CMD_RESPONSE:
          // Update status label
          HandleLabelSet(subString);
          break;

        case DvdConstants.START_TIMER:
          HandleStartTimerMessage(subString);
          module.SendMessageResponse(DvdConstants.MSG_SUCCESS, DvdConstants.DVD_SUCCESS_RESPONSE);
          break;

        // A field 1 of "1" enables Quit and any other value disables it; the Start lock case below
        // reads its field the same way.
        case DvdConstants.LOCK_QUIT_TEST:
          //server is asking to lock the Quit button while part of test is being run
          bool quitButtonState = (subString[1] == "1" ? true : false);
          RootWorkItem.Invoke(new Action(() => view.QuitButtonEnabled = quitButtonState));
          break;

        case DvdConstants.LOCK_START_TEST:
          //server is asking to lock the Start button while part of the test is being run
          bool buttonState = (subString[1] == "1" ? true : false);
          RootWorkItem.Invoke(new Action(() => view.StartButtonEnabled = buttonState));
          break;

        // cases not related to test in progress
        // Start test for test_id and parameter PID
        case DvdConstants.INITIALIZE_DVD:
          HandleStartSpecialTestMessage(subString);
          break;

        // Update the status of the test
        case DvdConstants.UPDATE_DVD_SUCCESS:
          HandleUpdateSuccess(subString);
          break;

        // Update the status of the test
        case DvdConstants.UPDATE_DVD_FAILED:
          HandleUpdateFailure(subString);
          break;

        case DvdConstants.DISPLAY_MSG_BOX:
          HandleSendMessageError(subString);
          break;

        case SetLabelCommand:
          HandleSetLabelCommand(subString);
          break;

        case DvdConstants.REQUEST_INPUT:
        case DvdConstants.SEND_DATA:
          break;
      }
    }

    private void HandleStartTimerMessage(string[] fields)
    {
      // A message with fewer than three fields leaves any running counter untouched.
      if (fields.Length < 3)
        return;

      int index = 1;
      int timerIndex = 0;

      ParseHelper.TryParse(fields[index++], out timerIndex);
      timerTotalSecond = int.Parse(fields[index++]);

      // Count-down starts at the total and count-up at 0; GetTimerInformation stops the timer
      // when the counter reaches 0 or the total.
      switch ((TimerCounterSetting)timerIndex)
      {
        // A mode that matches neither case keeps timerRemainingSecond from before.
        case TimerCounterSetting.CountDown:
          timerRemainingSecond = timerTotalSecond;
          break;
        case TimerCounterSetting.CountUp:
          timerRemainingSecond = 0;
          break;
      }

      RootWorkItem.Invoke(new Action(() => view.TimerValue = GetTimerInformation()));
      timerCounter = (TimerCounterSetting)timerIndex;
      // The first tick fires at once and then every second, on a thread-pool thread, so view
      // updates go through RootWorkItem.Invoke. An earlier timer still running is disposed
      // before it is replaced.
      if (timer != null)
        timer.Dispose();
      // Example: a count-down of 90 first shows 00:01:30. The immediate tick makes it 89, and
      // after 89 more ticks the value is 0, shown as 00:00:00, and the timer is disposed.
      timer = new System.Threading.Timer(OnTick, this, 0, 1000);   
    }

    //used for Label Commands
    private void HandleLabelSet(string[] subString)
    {
      // Field 1 is shown as the status text, and no reply is sent; a message with only the type
      // field changes nothing.
      if (subString.Length >= 2)
      {
        RootWorkItem.Invoke(new Action(() => view.UpdateStatus(subString[1])));
      }
    }

    private void HandleSendMessageError(string[] subString)
    {
      // Fields 2 to 5 are the header, body, button code and icon code. An empty body uses the
      // unknown-error text and an empty icon field gives 16; missing fields make the indexing
      // throw.
      int index = 2;
      string header = subString[index++];
      string body = subString[index++];
      if(string.IsNullOrEmpty(body))
        body = Resources.TestUnknownErrorMessage;
      int buttons = int.Parse(subString[index++]);
      int icon = (string.IsNullOrEmpty(subString[index])) ? 16 : int.Parse(subString[index]);

      string displayMessage = string.Format("{0} : {1}", header, body);
      RootWorkItem.Invoke(new Action(() =>
        {
          view.ShowMessage(displayMessage, buttons, icon);
          view.UpdatePinWheel(false);
          view.UpdateStatus("");
          view.StartButtonEnabled = true;
          view.StartButtonText = Resources.StartButton;
        }));
    }

    /// <summary>
    /// Maps button text IDs 0, 3 and 2 to Start, Continue and Abort; any other ID gives an empty
    /// string.
    /// </summary>
    private string GetTextForStartButton(int buttonTextId)
    {
      switch (buttonTextId)
      {
        case 0:
          return Resources.StartButton;
        case 3:
          return Resources.ContinueButton;
        case 2:
          return Resources.AbortButton;
      }

      return String.Empty;
    }

    private void OnTick(Object sender)
    {
      // In count-down mode the value goes down from the total to 0, where GetTimerInformation
      // stops the timer; in count-up mode it goes up from 0 to the total.
      if (timerCounter == TimerCounterSetting.CountDown)
        timerRemainingSecond--;
      else
        timerRemainingSecond++;
      RootWorkItem.Invoke(new Action(() => view.TimerValue = GetTimerInformation()));
    }

    /// <summary>
    /// Chooses the label by mode and disposes the timer at the limit, then formats the seconds.
    /// Example: 3725 seconds gives 01:02:05, while 0 or a negative value gives 00:00:00; a mode
    /// matching neither case gives an empty label.
    /// </summary>
    private string GetTimerInformation()
    {
      string timerMessage = String.Empty;
      switch (timerCounter)
      {
        case TimerCounterSetting.CountDown:
          timerMessage = Resources.TimeRemaining;
          if (timerRemainingSecond == 0)
          {
            if (timer != null)
              timer.Dispose();
          }
          break;
        case TimerCounterSetting.CountUp:
          timerMessage = Resources.TimeElapsed;
          // Count-up mode stops once the counter, starting at 0, reaches the total.
          if (timerRemainingSecond == timerTotalSecond)
          {
            if (timer != null)
              timer.Dispose();
          }
          break;
      }

      TimeSpan ts = new TimeSpan(0, 0, timerRemainingSecond);

      if (timerRemainingSecond > 0)
      {
        return String.Format("{0}: {1:d2}:{2:d2}:{3:d2}", timerMessage, ts.Hours, ts.Minutes, ts.Seconds);
      }
      else
        return String.Format("{0}: 00:00:00", timerMessage);
    }

    private void DetachEventHandlers()
    {
      RootWorkItem.Invoke(new Action(() =>
      {
        // Removing a newly created delegate works because delegates compare equal by target and
        // method.
        view.StartTestButtonClicked -= new EventHandler(StartTestBtnClicked);
        view.QuitTestButtonClicked -= new EventHandler(QuitTestBtnClicked);
        view.SubscribeAssociatedDataPoints -= new EventHandler(SubscribeAssociatedDPs);
        view.UnsubscribeAssociatedDatapoints -= new EventHandler(UnsubscribeAssosicatedDPs);
      }));
      module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);
    }

    public void Dispose()
    {
      // Handlers are detached before the view is closed by Utility.CloseView; the presenter's
      // subscriptions are released and the counter is stopped in between.
      DetachEventHandlers();
      // subscribedDps becomes null only when it had entries; UnsubscribeAssosicatedDPs checks for
      // that null.
      if (subscribedDps.Count > 0)
      {
        module.UnsubscribeDatapoints(subscribedDps);
        subscribedDps.Clear();
        subscribedDps = null;
      }
      if (timer != null)
        timer.Dispose();
      
      Utility.CloseView(view);
    }
  }
}
