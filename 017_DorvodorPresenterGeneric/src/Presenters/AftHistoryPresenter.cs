using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.PluginSupport;
using System.Collections.Generic;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Presenter.Generic.Views;
using OpenNETCF.IoC;
using System.Linq;
using System;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// Presenter to handle the AFT History screen
    /// </summary>
    public class AftHistoryPresenter : IGenericPresenter
    {
        /// <summary>
        /// Command id of the start special test message
        /// </summary>
        private const short StartSpecialTestCommand = 201;

        /// <summary>
        /// The module carries the datapoint subscriptions, the live values and the channel for
        /// start, quit and info responses.
        /// </summary>
        private Module module;
        private IAftHistoryView view;

        private Datapoint datapoint;
        private string infoText;

        /// <summary>
        /// These are the datapoints the view asked for. They are set to null after unsubscribing,
        /// so every reader checks for null first.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        private List<Datapoint> associatedDatapoints = new List<Datapoint>();
        public int testID;

        /// <summary>
        /// Inits the generic tests
        /// </summary>
        public AftHistoryPresenter(Module module, IAftHistoryView view, string infoTextHTML, List<Datapoint> datapoints)
        {
            this.module = module;
            this.view = view;

            infoText = infoTextHTML;
            // The info button appears only when there is non-empty info HTML to show.
            view.InfoButtonVisible = !string.IsNullOrEmpty(infoText);
            associatedDatapoints = datapoints;
            view.QuitTestButtonClicked += QuitTestBtnClicked;
            view.SubscribeAssociatedDataPoints += view_SubscribeAssociatedDPs;
            view.UnsubscribeAssociatedDatapoints += view_UnsubscribeAssosicatedDPs;
            view.NavigateBack += view_NavigateBack;
            view.ShowInfoText += InfoButtonClicked;
        }

        /// <summary>
        /// Handles the DataPoint Received event coming from the module 
        /// </summary>
        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // The value attributes are refreshed before the view reads the datapoint. View access
            // is marshalled through RootWorkItem.Invoke.
            e.Datapoint.UpdateAttributes(DatapointAttributes.DatapointValue);
            RootWorkItem.Invoke(new Action( () => { view.UpdateDatapointValues(e.Datapoint); } )); 
        }

        /// <summary>
        /// Gets executed when the User pressed on the InfoButton
        /// </summary>
        private void InfoButtonClicked(object sender, EventArgs e)
        {
            // This uses the datapoint created by the start special test message, so the message
            // must arrive before info can show a test name.
            InfoTextModel info = new InfoTextModel() { Html = infoText, TestId = testID, TestName = datapoint != null ? datapoint.LongDescription : string.Empty };
            ApplicationController.NavigateTo("view:infoscreenview", info);
        }

        /// <summary>
        /// Occurs when the Quit Test Button was clicked
        /// </summary>
        private void QuitTestBtnClicked(object sender, EventArgs e)
        {
            // The quit response is the command's numeric value followed by the § field separator.
            string respMsg = string.Format("{0:d}§", TestCommand.QuitTestSpecial);
            module.SendMessageResponse(0, respMsg);
        }

        void view_NavigateBack(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Navigating back is treated as quitting, so the module is always told the test ended.
            QuitTestBtnClicked(sender, e);
        }

        /// <summary>
        /// Detaches all event handlers for this presenter
        /// </summary>
        private void DetachEventHandlers()
        {
            // The module event is detached directly. View events are detached inside Invoke, the
            // same way the view is touched everywhere else.
            module.DatapointReceived -= module_DatapointReceived;
            RootWorkItem.Invoke(new Action(() =>
            {
                view.QuitTestButtonClicked -= QuitTestBtnClicked;
                view.SubscribeAssociatedDataPoints -= view_SubscribeAssociatedDPs;
                view.UnsubscribeAssociatedDatapoints -= view_UnsubscribeAssosicatedDPs;
            }));
        }

        /// <summary>
        /// Gets all the supporting parameters. If there are more than 7,
        /// the remaining ones are also returned, so the screen can handle it. 
        /// </summary>
        /// <param name="associatedCatId">Podldb specific category id</param>
        /// <returns>Count of all parameters found</returns>
        public int GetAssociatedParameters(int associatedCatId)
        {
            // An unknown category id gives 0 parameters, so the caller skips subscribing.
            Category associatedCategory = module.GetCategoryById(associatedCatId);

            //category does not exist
            if (associatedCategory == null)
            {
                return 0;
            }

            // Only datapoints with a value attribute are taken from the category.
            List<Datapoint> associatedDps = associatedCategory.GetDatapoints(DatapointAttributes.DatapointValue).ToList();

            //check if we found any
            if (associatedDps.Count > 0)
            {
                //send max. 7 for every screen
                for (int dpIndex = 0; dpIndex < associatedDps.Count(); dpIndex += 6, dpIndex++)
                {
                    //add always maximum of 7 elements in a Subset collection
                    IList<Datapoint> subset = new List<Datapoint>();
                    // Each page holds at most 7 parameters because the outer loop steps by 6 plus
                    // 1. For example, 16 parameters give pages starting at 0, 7 and 14, with sizes
                    // 7, 7 and 2.
                    for (int i = 0; i < 7; i++)
                    {
                        //add max. of 7 items, or nothing at all
                        if (dpIndex + i < associatedDps.Count())
                        {
                            subset.Add(associatedDps[dpIndex + i]);
                        }
                    }

                    // Subset is declared inside the loop, so each invoked action shows its own
                    // page.
                    RootWorkItem.Invoke(new Action( () => { view.ShowParameters(subset); } ) );
                }
            }

            //return the number of supporting parameters
            return associatedDps.Count;
        }


        /// <summary>
        /// Called when the view wants to subscribe to the datapoints
        /// </summary>
        void view_SubscribeAssociatedDPs(object sender, EventArgs e)
        {            
            // The view is asked for the datapoints it wants through Invoke, because view members
            // are only touched that way.
            RootWorkItem.Invoke(new Action( () => { subscribedDps = view.GetDatapointsToSubscribe(); } ) );

            if (subscribedDps.Count > 0)
            {
                List<Datapoint> dpsToSubscribe = new List<Datapoint>();

                foreach (Datapoint dp in subscribedDps)
                {
                    // Datapoints the module already has subscribed are skipped, so none is
                    // subscribed twice.
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        // The current value is pulled and shown at once instead of waiting for the
                        // first update.
                        dp.UpdateAttributes(DatapointAttributes.DatapointValue);
                        dpsToSubscribe.Add(dp);
                        Action update = () => { view.UpdateDatapointValues(dp);};
                        RootWorkItem.Invoke(update);
                    }
                }

                module.SubscribeDatapoints(dpsToSubscribe);
            }

            
        }

        /// <summary>
        /// Occurs when the view wants to unsubscribe all datapoints
        /// </summary>
        void view_UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                // Set to null so that Dispose and later unsubscribe requests do nothing.
                subscribedDps = null;
            }
        }

        /// <summary>
        /// Handles the start special test message that is received from the podldb
        /// </summary>
        private void HandleStartSpecialTestMessage(string[] subString)
        {
            // Field 0 is the command and field 1 is skipped. Fields 2, 3 and 4 are the datapoint
            // id, the restart associated category id and the test id. Parse throws on missing or
            // non-numeric fields.
            int ptr = 2;
            uint dpId = uint.Parse(subString[ptr++]); //read datapoint id
            datapoint = module.CreateDatapoint(dpId); //create datapoint object
            datapoint.UpdateDescriptions();
            RootWorkItem.Invoke(new Action(() => { view.TestName = datapoint.LongDescription; }));

            int restartAssociatedID = int.Parse(subString[ptr++]); //restart parameters associated ID
            testID = int.Parse(subString[ptr++]); //test id 
            // The parameters are shown before subscribing, because subscribing reads back the
            // datapoints the view now holds.
            int count = GetAssociatedParameters(restartAssociatedID);
            if (count > 0) //assosicated parameters found
            {
                //subscribe to the associated datapoints (to get the current value)
                view_SubscribeAssociatedDPs(null, null);
            }

            // Start is disabled once the module has started the test.
            RootWorkItem.Invoke(new Action( () =>  {  view.StartButtonEnabled = false; } ));

            // Live updates are handled only after the start message, and Dispose detaches them.
            module.DatapointReceived += module_DatapointReceived;
        }

        /// <summary>
        /// Parses the generic message
        /// </summary>
        /// <param name="message"></param>
        public void ParseMessage(string message)
        {
            short command = 0;
            // Trailing separators are trimmed so Split gives no empty last field.
            message = message.TrimEnd('§');
            string[] subString = message.Split('§');

            command = short.Parse(subString[0]);
            switch (command)
            {
                // Commands other than the start special test are ignored.
                case StartSpecialTestCommand:
                    HandleStartSpecialTestMessage(subString);
                    break;
            }
        }

        public void Dispose()
        {
            DetachEventHandlers();
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                // Only the view's own datapoints are released here, and the list is nulled so this
                // runs at most once.
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                subscribedDps = null;
            }

            if (associatedDatapoints != null && associatedDatapoints.Count > 0)
            {
                module.UnsubscribeDatapoints(associatedDatapoints);
                associatedDatapoints.Clear();
                associatedDatapoints = null;
            }

            // The view is closed last, after every event and subscription is released.
            RootWorkItem.Invoke(new Action( () => { Utility.CloseView(view); } ) ); 
        }
    }
}
