using System;
using System.Collections.Generic;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using OpenNETCF.IoC;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// Presenter to handle the MIRABEX wheel sequence screen
    /// </summary>
    public class MirabexWheelSequenceTestPresenter : IGenericPresenter
    {
        /// <summary>
        /// Command id of the wheel sequence special message
        /// </summary>
        private const int WheelSequenceSpecialCommand = 201;

        private Module module;
        private IMirabexWheelSequenceTestView view;
        private Datapoint datapoint;

        /// <summary>
        /// Live values are ignored until Start is pressed, and again once Dispose runs.
        /// </summary>
        bool running;
        string infoText = string.Empty;
        List<Datapoint> wheelDatapoints = new List<Datapoint>();
        /// <summary>
        /// Only the wheel datapoints this presenter subscribed are kept here, so unsubscribing
        /// leaves datapoints subscribed elsewhere untouched.
        /// </summary>
        List<Datapoint> actuallySubscribed = new List<Datapoint>();
        int testID;

        /// <summary>
        /// Does the basic generic initialization
        /// </summary>
        public MirabexWheelSequenceTestPresenter(Module module, IMirabexWheelSequenceTestView view, string infoTextHTML)
        {
            this.module = module;
            this.view = view;

            infoText = infoTextHTML;
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(infoText);
            this.view.StartTestButtonClicked += view_StartTestButtonClicked;
            this.view.QuitTestButtonClicked += view_QuitTestButtonClicked;
            this.view.ShowInfoText += view_ShowInfoText;
        }

        /// <summary>
        /// Subscribes to the wheel datapoints
        /// </summary>
        private void SubscribeToWheelDatapoints()
        {
            foreach (Datapoint dp in wheelDatapoints)
            {
                // A datapoint already subscribed by someone else is neither added nor later
                // released.
                if (!dp.Subscribed)
                {
                    actuallySubscribed.Add(dp);
                }
            }

            // Nothing is sent when every wheel datapoint was already subscribed.
            if (module != null && actuallySubscribed.Count > 0)
            {
                module.SubscribeDatapoints(actuallySubscribed.ToArray());
            }
        }

        /// <summary>
        /// Unsubscribes all wheel datapoints and clears the list
        /// </summary>
        private void UnsubscribeToWheelDatapoints()
        {
            if (actuallySubscribed.Count > 0)
            {
                module.UnsubscribeDatapoints(actuallySubscribed.ToArray());
                actuallySubscribed.Clear();
            }
        }

        /// <summary>
        /// Gets called by the view to display the info text
        /// </summary>
        void view_ShowInfoText(object sender, EventArgs e)
        {
            // This uses the datapoint created by the wheel sequence message; before that message
            // the test name is left empty.
            InfoTextModel info = new InfoTextModel() { Html = infoText, TestId = testID, TestName = datapoint != null ? datapoint.LongDescription : string.Empty };
            ApplicationController.NavigateTo("view:infoscreenview", info);
        }

        /// <summary>
        /// Occurs when the user hit the start button
        /// </summary>
        void view_StartTestButtonClicked(object sender, EventArgs e)
        {
            //Subscribe to the wheel datapoints
            running = true;
            SubscribeToWheelDatapoints();
            //Start the test
            string respMsg = string.Format("{0:d}§", TestCommand.GenericTestStart);
            module.SendMessageResponse(0, respMsg);
        }

        /// <summary>
        /// Occurs when the user wants to quit this test
        /// </summary>
        void view_QuitTestButtonClicked(object sender, EventArgs e)
        {
            //Unsubscribe from the wheel datapoints
            UnsubscribeToWheelDatapoints();
            //Quit the test
            string respMsg = string.Format("{0:d}§", TestCommand.QuitTestSpecial);
            module.SendMessageResponse(0, respMsg);
        }

        /// <summary>
        /// Occurs when the module receives a datapoint
        /// </summary>
        void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Exit if there are no wheel datapoints or we haven't even started yet.
            if (!running)
            {
                return;
            }

            // How many wheel datapoints do we have?
            if (wheelDatapoints.Count == 0)
            {
                return;
            }
            
            // If we get here, we have at least one wheel datapoint.
            foreach (Datapoint dp in wheelDatapoints)
            {
                // A received datapoint is matched to a wheel by Id, since it is a different object
                // from the one in the list.
                if (dp.Id == e.Datapoint.Id)
                {
                    if (!CheckIfWheelSpinning(e))
                    {
                        // A reading from a wheel that is not turning ends the handler without
                        // updating the view.
                        return;
                    }

                    e.Datapoint.UpdateAttributes(DatapointAttributes.DatapointValue);
                    e.Datapoint.UpdateDescriptions();
                    Action update = () =>
                                    {
                                        view.UpdateDatapointValue(e.Datapoint);
                                    };
                    RootWorkItem.Invoke(update);
                }
            }

        }

        /// <summary>
        /// Check if any of the wheels are turning.
        /// </summary>
        /// <param name="e">Datapoint wrapper</param>
        /// <returns></returns>
        private static bool CheckIfWheelSpinning(DatapointReceivedEventArgs e)
        {
            bool retVal = false;
            e.Datapoint.UpdateAttributes(DatapointAttributes.DatapointValue | DatapointAttributes.DatapointDescriptions);
            e.Datapoint.UpdateDescriptions();

            // A wheel counts as turning only strictly above its threshold: RPM above 28 uses
            // EnglishValue, KPH above 0.3 uses MetricValue, and MPH above 0.5 uses EnglishValue.
            // Exactly 28 RPM is not turning. Any other unit returns false. A value that cannot be
            // parsed throws.
            if (e.Datapoint.Units.ToUpper() == "RPM")
            {
                double dspeed = double.Parse(e.Datapoint.EnglishValue);
                if (dspeed > 28)
                {
                    retVal = true;
                }
            }
            else if (e.Datapoint.Units.ToUpper() == "KPH")
            {
                double dspeed = double.Parse(e.Datapoint.MetricValue);
                if (dspeed > 0.3)
                {
                    retVal = true;
                }
            }
                //Some units are in MPH
            else if (e.Datapoint.Units.ToUpper() == "MPH")
            {
                double dspeed = double.Parse(e.Datapoint.EnglishValue);
                if (dspeed > 0.5)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Handles the generic message parsing
        /// </summary>
        public void ParseMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            message = message.TrimEnd('§');
            string[] subString = XvdsClient.SplitXvdsMessage(message);

            // An empty message or an empty first field does nothing.
            if (subString.Length == 0 || string.IsNullOrEmpty(subString[0]))
            {
                return;
            }

            int ptr = 0;
            // One message can hold several commands one after another. Each branch moves ptr to
            // the next command's field.
            while (ptr < subString.Length)
            {
                int command = int.Parse(subString[ptr]);
                switch (command)
                {
                    // Mirabex wheel sequence special message
                    case WheelSequenceSpecialCommand:
                        // For [201, skipped, dp id, test id, n, id1..idn], ptr ends on the last id
                        // and then steps past it. For example, "201§x§5§9§2§11§12" leaves ptr at
                        // 7.
                        ptr += 1;
                        uint dpId = uint.Parse(subString[++ptr]); //read datapoint id
                        datapoint = module.CreateDatapoint(dpId); //create datapoint object
                        datapoint.UpdateDescriptions();
                        RootWorkItem.Invoke(new Action(() => { view.TestName = datapoint.LongDescription; }));

                        //Read the test id here
                        testID = int.Parse(subString[++ptr]); 
                        // Clearing means a repeated wheel sequence message replaces the wheel list
                        // rather than adding to it.
                        wheelDatapoints.Clear();
                        int count  = int.Parse(subString[++ptr]);
                        // A count of 0 leaves no wheel datapoints, so every received value is
                        // ignored.
                        for (int i = 0; i < count; i++)
                        {
                            uint id = uint.Parse(subString[++ptr]);
                            Datapoint dp = module.CreateDatapoint(id);
                            dp.UpdateDescriptions();
                            dp.UpdateAttributes(DatapointAttributes.DatapointValue);
                            wheelDatapoints.Add(dp);
                        }

                        RootWorkItem.Invoke(new Action( () => { view.SetWheelDatapoints(wheelDatapoints); } ));
                        module.DatapointReceived += module_DatapointReceived;
                        ptr += 1;
                        break;

                    default:
                        // For other commands, the fields after the command are handed to the view.
                        // The view returns how many it used, and ptr skips that many.
                        if (ptr < subString.Length)
                        {
                            ptr++;
                            string[] data = new string[subString.Length - ptr];
                            Array.Copy(subString, ptr, data, 0, subString.Length - ptr);
                            var dataSize = 0;
                            // dataSize is written inside the invoked action and read after Invoke
                            // returns. A result of 0 makes the next field be parsed as a command.
                            RootWorkItem.Invoke(new Action(() => { dataSize = view.ProcessWorkItem((short)command, data); }));
                            ptr += dataSize;
                        }
                        break;
                }
            }
        }

        public int GetAssociatedParameters(int associatedCatId)
        {
            // This test shows no associated parameters.
            return 0;
        }

        public void Dispose()
        {
            // Running is cleared first so values arriving during teardown are ignored.
            running = false;
            module.DatapointReceived -= module_DatapointReceived;
            RootWorkItem.Invoke(new Action(() =>
            {
                view.StartTestButtonClicked -= view_StartTestButtonClicked;
                view.QuitTestButtonClicked -= view_QuitTestButtonClicked;
            }));

            if (actuallySubscribed != null && actuallySubscribed.Count > 0)
            {
                module.UnsubscribeDatapoints(actuallySubscribed);
                actuallySubscribed.Clear();
                actuallySubscribed = null;
            }
            RootWorkItem.Invoke(new Action(() => { Utility.CloseView(view); }));
        }
    }
}
