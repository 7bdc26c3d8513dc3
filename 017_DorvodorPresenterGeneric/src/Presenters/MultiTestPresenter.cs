/*
 * Runs a multi-step test screen. It turns incoming Xvds messages into updates on an
 * IMultiTestView, and it sends start and quit commands back through the Module. The constructor
 * wires the view events to handlers. ParseMessage walks the split message one field at a time, and
 * a NewTest command records the test datapoint, shows and subscribes its associated parameters,
 * and attaches module_DatapointReceived so later values reach the view. Most view updates go
 * through RootWorkItem.Invoke, and Dispose detaches handlers, releases the datapoints this class
 * subscribed and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Presenters
{
    public class MultiTestPresenter : IGenericPresenter, IDisposable
    {
        #region Private Members

        private Module module;
        /// <summary>
        /// Set by each NewTest message and null before the first one, so view_ShowInfoText falls
        /// back to an empty test name.
        /// </summary>
        private Datapoint datapoint;
        private IMultiTestView view;
        private int associatedCategoryId;
        private int testID;
        private string infoText = string.Empty;

        /// <summary>
        /// Replaced by the constructor's parameters argument, which may be null;
        /// GetAssociatedParameters treats null like an empty list.
        /// </summary>
        private IList<Datapoint> associatedDps = new List<Datapoint>();
        /// <summary>
        /// Holds only the datapoints this presenter subscribed itself, so unsubscribing never drops
        /// a subscription the module already had. Dispose sets it to null.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();

        #endregion


        public MultiTestPresenter(Module module, IMultiTestView view, string infoTextHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.view = view;
            this.infoText = infoTextHTML;
            // The info button is hidden when the HTML is null or empty, so ShowInfoText is only
            // reachable when there is text to show.
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(this.infoText);
            this.associatedDps = parameters;
            this.view.StartTestButtonClicked += new EventHandler(view_StartTestButtonClicked);
            this.view.QuitTestButtonClicked += new EventHandler(view_QuitTestButtonClicked);
            this.view.SubscribeAssociatedDataPoints += new EventHandler(view_SubscribeAssociatedDataPoints);
            this.view.UnsubscribeAssociatedDatapoints += new EventHandler(view_UnsubscribeAssociatedDatapoints);
            this.view.ShowInfoText += new EventHandler(view_ShowInfoText);
        }

        void view_ShowInfoText(object sender, EventArgs e)
        {
            var model = new InfoTextModel
                            { Html = this.infoText, TestId = this.testID, TestName = this.datapoint != null ? this.datapoint.LongDescription : string.Empty };
            ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        /// <summary>
        /// Respond to a start test button click sending the BaseXvds Start Test Message.
        /// </summary>
        void view_StartTestButtonClicked(object sender, EventArgs e)
        {
            // The "d" format writes the enum as its integer value, and "§" ends the field. With
            // one argument from the view the message becomes "<StartTest value>§<argument>§".
            var responseValue = string.Format("{0:d}§", TestCommand.StartTest);
            var args = e as MultiTestEventArgs;
            // Only the first argument is sent. Plain EventArgs, or a MultiTestEventArgs with no
            // items, sends the bare command.
            if (args != null && args.Size > 0)
                responseValue += args[0] + "§";
            this.module.SendMessageResponse(0, responseValue);
        }

        /// <summary>
        /// Respond to a quit test button click sending the BaseXvds Quit Test Message.
        /// </summary>
        void view_QuitTestButtonClicked(object sender, EventArgs e)
        {
            string responseValue = string.Format("{0:d}§", TestCommand.QuitTest);
            this.module.SendMessageResponse(0, responseValue);
        }

        void view_SubscribeAssociatedDataPoints(object sender, EventArgs e)
        {
            // The list is read from the view on its own thread. Until the loop below replaces it,
            // subscribedDps refers to the view's list.
            this.view.Invoke(new Action(() => this.subscribedDps = view.GetDatapointsToSubscribe()));

            // With nothing requested, the method returns before subscribing anything.
            if (subscribedDps.Count <= 0) return;

            var dpList = new List<Datapoint>();
            Action updateDatapointValues = null;
            foreach (var dp in subscribedDps)
            {
                // Datapoints the module already receives are skipped so they are not subscribed
                // twice; subscribedDps then keeps only the ones subscribed here.
                if (this.module.SubscribedDatapoints.Contains(dp)) continue;
                dp.UpdateAttributes(DatapointAttributes.Description | DatapointAttributes.Unit);
                // The current value is pushed to the view right away, without waiting for the
                // first DatapointReceived event.
                updateDatapointValues = () => this.view.UpdateDatapointValues(dp);
                RootWorkItem.Invoke(updateDatapointValues);
                dpList.Add(dp);
            }
            this.module.SubscribeDatapoints(dpList);
            this.subscribedDps = dpList;
        }

        void view_UnsubscribeAssociatedDatapoints(object sender, EventArgs e)
        {
            // The null check allows this handler to run after Dispose has set the list to null.
            if (this.subscribedDps == null || this.subscribedDps.Count <= 0) return;

            this.module.UnsubscribeDatapoints(this.subscribedDps);
            // Clearing empties the list this presenter owns, so a second unsubscribe does nothing.
            this.subscribedDps.Clear();
        }

        /// <summary>
        /// Handle Datapoint Received Event from Module. 
        /// This event is 'used' when associated parameter need to be displayed on screen.
        /// </summary>
        void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Descriptions and units are refreshed before display, so the view shows labelled
            // values rather than raw ones.
            e.Datapoint.UpdateAttributes(DatapointAttributes.Description | DatapointAttributes.Unit);
            RootWorkItem.Invoke(new Action(() => this.view.UpdateDatapointValues(e.Datapoint)));
        }

        /// <summary>
        /// Plugins may append associated parameters to tests.  Deal with those parameters here.
        /// </summary>
        public int GetAssociatedParameters(int associatedCatId)
        {
            Action showParameters = null;
            var parameterList = new List<Datapoint>();
            // The parameters are copied so the list handed to the view is separate from
            // associatedDps.
            if (this.associatedDps != null && this.associatedDps.Count > 0)
            {
                foreach (var dp in this.associatedDps)
                {
                    parameterList.Add(dp);
                }
            }

            if (parameterList.Count > 0)
            {
                foreach (var dp in parameterList)
                {
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(DatapointAttributes.Description | DatapointAttributes.Unit);
                }
                if (showParameters == null)
                {
                    // ToList gives the view one more copy, so the view never holds parameterList
                    // itself.
                    showParameters = () => view.ShowParameters(parameterList.ToList());
                }
                RootWorkItem.Invoke(showParameters);
            }
            // Returns 0 when there are no parameters. ParseMessage subscribes datapoints only when
            // this is positive.
            return parameterList.Count;
        }

        /// <summary>
        /// Parses a message depending on the type of command it holds.
        /// Each command type controls different aspects of the information that will be displayed.
        /// </summary>
        public void ParseMessage(string message)
        {
            Action action;
            var lineControlStartPos = 0;
            var itemsRead = 0;

            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            var messageSplit = XvdsClient.SplitXvdsMessage(message);

            // A split with an empty first field holds no command, so nothing is parsed.
            if ((messageSplit.Length == 0) || string.IsNullOrEmpty(messageSplit[0]))
            {
                return;
            }

            // Each case moves itemsRead to the next command's field. The loop ends once itemsRead
            // reaches or passes Length.
            for (itemsRead = 0; itemsRead < messageSplit.Length;)
            {
                // int.Parse throws on a non-numeric command field, which ends the whole parse.
                var command = int.Parse(messageSplit[itemsRead]);

                switch ((TestCommand)command)
                {
                    case TestCommand.NewTest: // register for a parameter subscribe here...
                        itemsRead++;
                        // Two increments skip the field right after the command. NewTest layout:
                        // command, skipped field, test datapoint id, category id, test id, control
                        // count, then one id per control.
                        var id = uint.Parse(messageSplit[++itemsRead]);
                        this.datapoint = module.CreateDatapoint(id);
                        this.datapoint.UpdateDescriptions();
                        Action updateTestName = () => { this.view.TestName = datapoint.LongDescription; };
                        RootWorkItem.Invoke(updateTestName);

                        this.associatedCategoryId = int.Parse(messageSplit[++itemsRead]);
                        // Associated parameters are subscribed straight away by calling the view
                        // handler with null sender and null args.
                        if (GetAssociatedParameters(this.associatedCategoryId) > 0)
                            view_SubscribeAssociatedDataPoints(null, null);

                        this.testID = int.Parse(messageSplit[++itemsRead]);
                        var controlCount = int.Parse(messageSplit[++itemsRead]);

                        // With controlCount 2 the control ids sit at fields 6 and 7, and the final
                        // itemsRead++ leaves the index at 8, where the next command starts.
                        for (var i = 0; i < controlCount; i++)
                        {
                            var testId = uint.Parse(messageSplit[++itemsRead]);
                            Datapoint dp = module.CreateDatapoint(testId);
                            dp.UpdateDescriptions();
                            // The id is cast to short for the combo box, so ids above short range
                            // do not keep their value.
                            RootWorkItem.Invoke(new Action(() => this.view.ComboBoxAddItem(dp.LongDescription, (short) testId)));
                        }

                        Action processControls = () => this.view.ProcessLineControls();
                        RootWorkItem.Invoke(processControls);
                        // Final layout changes run only when there is exactly one control.
                        if (controlCount == 1)
                        {
                            Action doFinalCtrlLyoutChanges = () => this.view.DoFinalControlChanges();
                            RootWorkItem.Invoke(doFinalCtrlLyoutChanges);
                        }
                        // Detached first so repeated NewTest messages leave a single handler,
                        // which Dispose removes.
                        this.module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);
                        this.module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);
                        itemsRead++;
                        break;
                    case TestCommand.TestCompleted:
                        var skipRows = 1;
                        itemsRead++;
                        // This checks whether a field remains after the current position.
                        if (itemsRead < messageSplit.Length)
                        {
                            int testResult;
                            var testCode = messageSplit[itemsRead];
                            // A status field is shown only when it does not parse as an integer.
                            // For example, "Passed" is shown, while "0" leaves the label as it is.
                            if (!ParseHelper.TryParse(testCode, out testResult))
                                RootWorkItem.Invoke(new Action(() => this.view.SetLabelTestStatus(testCode)));
                        }
                        else
                        {
                            action = () => this.view.SetLabelTestStatus("Test Completed");
                            RootWorkItem.Invoke(action);
                        }
                        // The fixed string is shown when no status field follows, yet a
                        // field is still skipped; itemsRead then passes Length and the loop ends.
                        lineControlStartPos = skipRows;
                        itemsRead += lineControlStartPos;
                        break;
                    // Only the command field is consumed here, so the field after it is read as
                    // the next command.
                    case TestCommand.CompleteFailure:
                        action = () => this.view.SetLabelTestStatus("Test Failed");
                        RootWorkItem.Invoke(action);
                        lineControlStartPos = 1;
                        itemsRead += lineControlStartPos;
                        break;
                    default:
                        // Inside the loop this is always true. The command field is then skipped
                        // and every remaining field is handed to the view.
                        if (itemsRead < messageSplit.Length)
                        {
                            itemsRead++;
                            var data = new string[messageSplit.Length - itemsRead];
                            Array.Copy(messageSplit, itemsRead, data, 0, (messageSplit.Length - itemsRead));
                            var dataSize = 0;
                            // The view returns how many data fields it used. For example, with
                            // fields [cmd, a, b, next] and a return of 2, itemsRead goes from 1 to
                            // 3, so "next" is read as the following command.
                            RootWorkItem.Invoke(new Action(() => dataSize = this.view.ProcessWorkItem((short)command, data)));
                            itemsRead += dataSize;
                        }

                        break;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Detaching this handler first stops new datapoint values from being sent to a view
            // that is about to close.
            this.module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);
            RootWorkItem.Invoke(new Action(() =>
            {
                // The view's events are detached on the UI thread through RootWorkItem.Invoke.
                this.view.StartTestButtonClicked -= new EventHandler(view_StartTestButtonClicked);
                this.view.QuitTestButtonClicked -= new EventHandler(view_QuitTestButtonClicked);
                this.view.SubscribeAssociatedDataPoints -= new EventHandler(view_SubscribeAssociatedDataPoints);
                this.view.UnsubscribeAssociatedDatapoints -= new EventHandler(view_UnsubscribeAssociatedDatapoints);
            }));

            // Only the datapoints this presenter subscribed are released. Setting the list to null
            // afterwards makes the unsubscribe handler a no-op.
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                subscribedDps = null;
            }
            // The view is closed last, after every subscription has been released.
            RootWorkItem.Invoke(new Action(() => Utility.CloseView(this.view)));
        }

        #endregion
    }
}
