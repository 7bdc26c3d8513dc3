using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Common;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Services;
using System.Threading;
using Dorvodor.Presenter.Plugin.Base.Views;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// View model for maintenance function tests.
    /// </summary>
    public class AftMaintenancePresenter : IGenericPresenter
    {
        #region Private Fields
        /// <summary>
        /// datapoints which will be subscribed on user selection of options
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();

        /// <summary>
        /// Associated Datapoints
        /// </summary>
        private IList<Datapoint> associatedDps = new List<Datapoint>();

        /// <summary>
        /// test case datapoint instance
        /// </summary>
        private Datapoint datapointTest;

        /// <summary>
        /// instance of child view
        /// </summary>
        private IAftMaintenanceView view;

        /// <summary>
        /// Test Id
        /// </summary>
        private VariableArgumentTestId testId;

        /// <summary>
        /// A list containing log parameters which displays expected and actual values
        /// </summary>
        private List<Datapoint> logDps = new List<Datapoint>();

        /// <summary>
        /// A list containing options which the technician must select to send to the tool
        /// </summary>
        private List<Dorvodor.Presenter.Plugin.Base.Model.MaintenanceOption> options = new List<Dorvodor.Presenter.Plugin.Base.Model.MaintenanceOption>();

        /// <summary>
        /// Html Info Text
        /// </summary>
        private string infoText = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the AftMaintenancePresenter class.
        /// </summary>
        /// <param name="module">xvds module</param>
        /// <param name="view">maintenance view</param>
        /// <param name="infoText">info text</param>
        /// <param name="datapoints">associated datapoints</param>
        public AftMaintenancePresenter(Module module, IAftMaintenanceView view, string infoText, List<Datapoint> datapoints)
        {
            // Only the module's datapoint event is attached here; view subscription events are not
            // wired in this constructor.
            this.Module = module;
            this.view = view;
            this.infoText = infoText;
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(this.infoText);
            associatedDps = datapoints;

            this.view.StartTestButtonClicked += new EventHandler(this.view_StartTestButtonClicked);
            this.view.QuitTestButtonClicked += new EventHandler(this.view_QuitTestButtonClicked);
            this.view.ShowInfoText += new EventHandler(this.view_ShowInfoText);
            this.Module.DatapointReceived += new DatapointReceivedEventHandler(this.Module_DatapointReceived);
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets or sets the owner xvds module.
        /// </summary>
        private Dorvodor.IQ.Xvds.Module Module
        {
            get;
            set;
        }
        #endregion

        #region view_ShowInfoText

        /// <summary>
        /// For Navigating to Info View.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void view_ShowInfoText(object sender, EventArgs e)
        {
            Dorvodor.Presenter.Plugin.Base.Model.InfoTextModel model =
                new Dorvodor.Presenter.Plugin.Base.Model.InfoTextModel();
            model.Html = this.infoText;
            // The test id and name come from HandleStartTest; before NotifyStartTest has been
            // processed they keep their default values.
            model.TestId = (int)this.testId;
            model.TestName = this.datapointTest != null ? this.datapointTest.LongDescription : string.Empty;
            Dorvodor.Presenter.Plugin.Base.ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        #endregion  view_ShowInfoText

        #region view_StartTestButtonClicked

        /// <summary>
        /// on click of start test button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void view_StartTestButtonClicked(object sender, EventArgs e)
        {
            // Start is sent only when a multi-test argument is present; its first element becomes
            // the single option field, giving "<StartTest>§<option>§".
            string message = string.Format("{0:d}§", TestCommand.StartTest);

            Dorvodor.Presenter.Plugin.Base.Model.MultiTestEventArgs multiTestEvent =
                e as Dorvodor.Presenter.Plugin.Base.Model.MultiTestEventArgs;
            if (multiTestEvent != null)
            {
                message += multiTestEvent[0].ToString() + "§";
                this.Module.SendMessageResponse((short)0, message);
            }
        }
        #endregion  view_StartTestButtonClicked

        #region view_QuitTestButtonClicked

        /// <summary>
        ///  on click of quit button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void view_QuitTestButtonClicked(object sender, EventArgs e)
        {
            string message = string.Format("{0:d}§", TestCommand.QuitActiveApp);

            this.Module.SendMessageResponse((short)0, message);
        }
        #endregion view_QuitTestButtonClicked

        #region Module_DatapointReceived

        /// <summary>
        /// data point packeted receiveed after subscription
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
            {
                this.view.UpdateDatapoint(e.Datapoint);
            }));
        }
        #endregion Module_DatapointReceived

        #region DP SUbscription
        #region view_SubscribeAssociatedDataPoints

        /// <summary>
        /// Subscribe to selected Datapoints
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void view_SubscribeAssociatedDataPoints(object sender, EventArgs e)
        {
            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate()
            {
                this.subscribedDps = this.view.GetDatapointsToSubscribe();
            }));

            if (this.subscribedDps.Count > 0)
            {
                //// this.subscribedDps list fetches the selected datapoints from the view and stores it in memory so that
                //// it can be used at the time of unsubscribing

                ////  after the selected datapoints are subscribed ui get updates from the tool
                List<Datapoint> updatedDPs = new List<Datapoint>();

                foreach (Datapoint dp in this.subscribedDps)
                {
                    // Datapoints the module already holds are skipped, so each one is subscribed
                    // only once.
                    if (!this.Module.SubscribedDatapoints.Contains(dp))
                    {
                        updatedDPs.Add(dp);

                        dp.UpdateAttributes(DatapointAttributes.LongDescription |
                                   DatapointAttributes.ValueDescription);
                        OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
                            {
                                this.view.UpdateDatapoint(dp);
                            }));
                    }
                }

                // The list may be empty when every selected datapoint was already subscribed.
                this.Module.SubscribeDatapoints(updatedDPs);
            }
        }
        #endregion view_SubscribeAssociatedDataPoints

        #region view_UnsubscribeAssosicatedDPs

        /// <summary>
        /// unsubscribe Associated Datapoints
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void view_UnsubscribeAssociatedDatapoints(object sender, EventArgs e)
        {
            if (this.subscribedDps != null && this.subscribedDps.Count > 0)
            {
                this.Module.UnsubscribeDatapoints(subscribedDps);
                this.subscribedDps.Clear();
            }
        }
        #endregion view_UnsubscribeAssosicatedDPs
        #endregion DP SUbscription

        #region HandleStartTest

        /// <summary>
        /// parse start test message and prepare view UI 
        /// </summary>
        /// <param name="fields">string array</param>
        /// <param name="index">current index</param>
        private void HandleStartTest(string[] fields, ref int index)
        {
            // The first field after the command id is skipped unread.
            index++;

            ////11021: Maintenance function xxxx
            uint test = uint.Parse(fields[index++]);

            this.datapointTest = this.Module.CreateDatapoint(test);
            this.datapointTest.UpdateDescriptions();
            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
            {
                this.view.TestName = this.datapointTest.LongDescription;
            }));

            //// get testID
            int formID = int.Parse(fields[index++]);
            this.testId = (VariableArgumentTestId)int.Parse(fields[index++]);

            int logTagsCategoryId = int.Parse(fields[index++]);

            // The form id is passed as the category argument, which GetAssociatedParameters does
            // not use; the result is a count, not a group id.
            int associatedParametersGroupId = GetAssociatedParameters(formID);
            if (associatedParametersGroupId > 0)
            {
                //// if associated datapoints are not found then do not subscribe.
                this.view_SubscribeAssociatedDataPoints(null, null);
            }

            // Each option consumes two fields, so an option count of 2 advances the index by 4.
            int optionCount = int.Parse(fields[index++]);
            ////fills the options into the memory 
            for (int j = 0; j < optionCount; j++)
            {
                Dorvodor.Presenter.Plugin.Base.Model.MaintenanceOption option =
                    new Dorvodor.Presenter.Plugin.Base.Model.MaintenanceOption();
                option.Value = int.Parse(fields[index++]);
                option.Description = fields[index++];
                options.Add(option);
            }

            // Options are sorted before display using MaintenanceOption's own comparison; repeated
            // start messages add options to the same list.
            options.Sort();

            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
            {
                this.view.SetOptions(options);
            }));

            //// subscribe log parameters
            Category logCategory = this.Module.GetCategoryById(logTagsCategoryId);
            IList<Datapoint> dpsCat = logCategory.GetDatapoints();
            foreach (Datapoint dp in dpsCat)
            {
                this.logDps.Add(dp);
            }

            this.Module.SubscribeDatapoints(this.logDps);

            // The pause gives the newly subscribed log values time to arrive before the log view
            // is filled.
            Thread.Sleep(500);
            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
            {
                this.view.SetMaintenanceLog(this.logDps);
            }));

        }
        #endregion HandleStartTest

        #region ParseMessage

        /// <summary>
        /// Parses the message received from tool
        /// </summary>
        /// <param name="message">messge sent by tool</param>
        public void ParseMessage(string message)
        {
            string[] fields = XvdsClient.SplitXvdsMessage(message);
            int i = 0;
            short mID = new short();
            while (i < fields.Length)
            {
                // Fields that do not parse as a command id are skipped one at a time rather than
                // ending the parse.
                if (ParseHelper.TryParse(fields[i++], out mID))
                {
                    switch ((Dorvodor.IQ.PluginSupport.TestCommand)mID)
                    {
                        case Dorvodor.IQ.PluginSupport.TestCommand.CommitConfiguration:
                            //// just go ahead
                            break;
                        case Dorvodor.IQ.PluginSupport.TestCommand.NotifyStartTest:
                            this.HandleStartTest(fields, ref i);
                            break;

                        case Dorvodor.IQ.PluginSupport.TestCommand.AppStarted:
                            // AppStarted refreshes the log view after the same delay with whatever
                            // log datapoints are currently held.
                            Thread.Sleep(500);
                            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
                           {
                               this.view.SetMaintenanceLog(this.logDps);
                           }));
                            break;
                    }
                }
            }
        }
        #endregion ParseMessage

        #region GetAssociatedParameters

        /// <summary>
        /// Getting Associated parameters of Datapoint
        /// </summary>
        /// <param name="associatedCatId">associated category id</param>
        /// <returns>number of datapoints</returns>
        public int GetAssociatedParameters(int associatedCatId)
        {
            Action action = null;
            {
                IList<Datapoint> parameterList = new List<Datapoint>();
                foreach (Datapoint dp in this.associatedDps)
                {
                    parameterList.Add(dp);
                }

                foreach (Datapoint dp in parameterList)
                {
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(DatapointAttributes.LongDescription |
                                        DatapointAttributes.ValueDescription);
                }

                // The view is updated only when there are parameters; the count is returned either
                // way.
                if (parameterList.Count > 0)
                {
                    if (action == null)
                    {
                        action = delegate
                        {
                            this.view.ShowParameters(parameterList);
                        };
                    }

                    OpenNETCF.IoC.RootWorkItem.Invoke(
                       action);
                }
                return parameterList.Count;
            }
        }
        #endregion

        #region IGenericPresenter MEMBERS

        /// <summary>
        /// close old view 
        /// unsubscibe All datapoints
        /// </summary>
        public void Dispose()
        {
            // Unsubscribing from the event first stops late values from reaching the view while it
            // is closed.
            this.Module.DatapointReceived -= new DatapointReceivedEventHandler(this.Module_DatapointReceived);

            if (this.logDps != null && logDps.Count > 0)
            {
                this.Module.UnsubscribeDatapoints(this.logDps);
                this.logDps.Clear();
                // Setting the list to null means a later start message touching logDps would fail
                // after disposal.
                this.logDps = null;
            }

            if (this.subscribedDps != null && this.subscribedDps.Count > 0)
            {
                this.Module.UnsubscribeDatapoints(this.subscribedDps);
                this.subscribedDps.Clear();
                this.subscribedDps = null;
            }

            // The view is closed on the UI thread, unlike the generic presenter, which closes it
            // directly.
            OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
           {
               Utility.CloseView(this.view);
           }));
        }

        #endregion
    }
}
