using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Services;
using Dorvodor.Presenter.Plugin.Base.Views;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// View model for progress bar used to display the performance of a test.
    /// </summary>
    public class GenericProgressBarTestPresenter : IGenericPresenter
    {
        #region Private Fields
        /// <summary>
        /// owner xvds module.
        /// </summary>
        private Module module;

        /// <summary>
        /// datapoints that will be subscribed on base of decesion from associated parameters.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();

        /// <summary>
        /// Associated Param  of Test.
        /// </summary>
        private IList<Datapoint> associatedDps = new List<Datapoint>();

        /// <summary>
        /// instance of child user control to view device.
        /// </summary>
        private IGenericProgressBarTestView view;

        /// <summary>
        /// Html Info Text.
        /// </summary>
        private string infoText = string.Empty;

        /// <summary>
        /// Form Id of a progress bar.
        /// </summary>
        private int formID;

        /// <summary>
        /// test case datapoint.
        /// </summary>
        private Datapoint datapoint;

        /// <summary>
        /// displaying QuitButton after finisihing Test on givnen condition.
        /// </summary>
        private bool displayOnExit;

        /// <summary>
        /// Message to displayed after test finish.
        /// </summary>
        private string messageExit = string.Empty;

        /// <summary>
        /// life time for test fineshing Message.
        /// </summary>
        private int lifeTimeExit;

        /// <summary>
        /// String For Additional Instruction to display before test startup.
        /// </summary>
        private string additionalInstructions = string.Empty;

        /// <summary>
        /// is quit btn clicked.
        /// </summary>
        private bool quitBtnClicked;
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the GenericProgressBarTestPresenter class.
        /// </summary>
        /// <param name="module">xvds module.</param>
        /// <param name="view">child user control view.</param>
        /// <param name="infoText">Info Text</param>
        /// <param name="parameters">Associated Params</param>
        public GenericProgressBarTestPresenter(Module module, IGenericProgressBarTestView view, string infoText, List<Datapoint> parameters)
        {
            // The module, view and parameter list are kept as given; an empty info text hides the
            // info button before any handler is attached.
            this.module = module;
            this.view = view;
            this.infoText = infoText;
            this.associatedDps = parameters;
            this.quitBtnClicked = false;
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(this.infoText);
            // Each view event subscribed here is unsubscribed in DetachEventHandlers with a new
            // delegate to the same method, which removes it because delegates compare by target
            // and method.
            this.view.StartTestButtonClicked += new EventHandler(this.view_StartTestButtonClicked);
            this.view.QuitTestButtonClicked += new EventHandler(this.view_QuitTestButtonClicked);
            view.SubscribeAssociatedDataPoints += new EventHandler(view_SubscribeAssociatedDPs);
            view.UnsubscribeAssociatedDatapoints += new EventHandler(view_UnsubscribeAssosicatedDPs);
            this.view.NavigateBack += new CancelEventHandler(this.view_NavigateBack);
            this.view.ShowInfoText += new EventHandler(this.view_ShowInfoText);
        }
        #endregion  Constructors

        #region Module_DatapointReceived

        /// <summary>
        /// data point received from tool
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">c</param>
        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            //// fix to avoid null pointer. Case : Associated Datapoint not updated Description.
            e.Datapoint.UpdateAttributes(
                DatapointAttributes.ValueAttributes |
                DatapointAttributes.GroupAttributes);
            // Values arrive off the UI thread, so the view update is marshalled through
            // RootWorkItem.Invoke after the attributes are refreshed on the calling thread.
            OpenNETCF.IoC.RootWorkItem.Invoke(
               new Action(delegate
               {
                   this.view.UpdateDatapointValues(e.Datapoint);
               }));
        }
        #endregion

        #region view_ShowInfoText

        /// <summary>
        /// For Navigating to Info View.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void view_ShowInfoText(object sender, EventArgs e)
        {
            // The test name comes from the datapoint created on NotifyStartTest; before that
            // message arrives the test name is left empty.
            Dorvodor.Presenter.Plugin.Base.Model.InfoTextModel model =
                new Dorvodor.Presenter.Plugin.Base.Model.InfoTextModel();
            model.Html = this.infoText;
            model.TestId = (int)0;
            model.TestName = this.datapoint != null ? this.datapoint.LongDescription : string.Empty;
            Dorvodor.Presenter.Plugin.Base.ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        #endregion  view_ShowInfoText

        #region view_StartTestButtonClicked

        /// <summary>
        /// user clicked on start test button.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void view_StartTestButtonClicked(object sender, EventArgs e)
        {
            // Additional instructions are shown only if an AdditionalInstructions message has set
            // them; otherwise the test starts without a prompt.
            if (!string.IsNullOrEmpty(this.additionalInstructions))
            {
                this.view.ShowMessage(this.additionalInstructions);
            }

            //// pause preconditionchecker service
            PreconditionService precondService = OpenNETCF.IoC.RootWorkItem.Services.Get<PreconditionService>();
            // The precondition checker is paused only when it is registered; a missing service
            // does not block the start command.
            if (precondService != null)
            {
                precondService.Pause();
            }

            // The start command is the numeric value of TestCommand.StartTest, followed by each
            // multi-test argument after a "§" separator.
            string test = string.Format("{0:d}", TestCommand.StartTest);
            if (e != null)
            {
                Dorvodor.Presenter.Plugin.Base.Model.MultiTestEventArgs multiTestEvent =
                    e as Dorvodor.Presenter.Plugin.Base.Model.MultiTestEventArgs;
                // A plain EventArgs, a null argument or a multi-test argument with Size zero all
                // send the bare command.
                if (multiTestEvent != null && multiTestEvent.Size > 0)
                {
                    for (int i = 0; i < multiTestEvent.Size; i++)
                    {
                       test += "§" + multiTestEvent[i];
                    }
                }
            }

            // The trailing "§" closes the last field, so with arguments 3 and 7 the message reads
            // "<StartTest>§3§7§".
            test += "§";
            //// message to tool started button click so STartTest Message Send.
            this.module.SendMessageResponse((short)0, test);
        }
        #endregion view_StartTestButtonClicked

        #region view_QuitTestButtonClicked

        /// <summary>
        /// on Click of quit button.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void view_QuitTestButtonClicked(object sender, EventArgs e)
        {
            // The flag makes the next unsubscribe request also call the parameterless
            // UnsubscribeDatapoints on the module.
            this.quitBtnClicked = true;
            string quit = string.Format("{0:d}§", TestCommand.QuitActiveApp);
            this.module.SendMessageResponse((short)0, quit);
        }
        #endregion // view_QuitTestButtonClicked

        #region view_NavigateBack

        /// <summary>
        /// user clicked on previous button.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">cancel event</param>
        private void view_NavigateBack(object sender, CancelEventArgs e)
        {
            // Going back sends the same quit command as the quit button but leaves quitBtnClicked
            // unchanged.
            string quit = string.Format("{0:d}§", TestCommand.QuitActiveApp);
            this.module.SendMessageResponse((short)0, quit);
        }
        #endregion view_NavigateBack

        #region GetAssociatedParameters

        /// <summary>
        /// Getting Associated Parameters of Datapoint.
        /// </summary>
        /// <param name="associatedCatId">associated category id</param>
        /// <returns>number of datapoints</returns>
        public int GetAssociatedParameters(int associatedCatId)
        {
            // The list is copied before descriptions are refreshed and handed to the view, so the
            // view gets a separate list from associatedDps; the category id is not used here.
            IList<Datapoint> parameterList = new List<Datapoint>();
            foreach (Datapoint dp in this.associatedDps)
            {
                parameterList.Add(dp);
            }

            foreach (Datapoint dp in parameterList)
            {
                dp.UpdateDescriptions();
                dp.UpdateAttributes(
                    DatapointAttributes.LongDescription |
                    DatapointAttributes.ValueDescription);
            }

            OpenNETCF.IoC.RootWorkItem.Invoke(
                new Action(delegate
                {
                    this.view.ShowParameters(parameterList);
                }));

            // The count tells ParseMessage whether to subscribe; zero means no associated
            // parameters are shown for subscription.
            return parameterList.Count;
        }
        #endregion GetAssociatedParameters

        #region view_SubscribeAssociatedDPs

        /// <summary>
        /// Subscribe to selected Datapoints
        /// subscribedDps list fetches the selected datapoints from the view and stores it in memory so that
        /// it can be used at the time of unsubscribing
        /// after the selected datapoints are subscribed ui get updates from the tool
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void view_SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            // The selection is read on the view's own thread; the following code relies on this
            // Invoke having completed before subscribedDps is read.
            this.view.Invoke(new Action(delegate()
            {
                this.subscribedDps = this.view.GetDatapointsToSubscribe();
            }));

            // An empty selection sends no subscribe request to the module.
            if (this.subscribedDps.Count > 0)
            {
                List<Datapoint> updatedDPs = new List<Datapoint>();
                foreach (Datapoint dp in this.subscribedDps)
                {
                    updatedDPs.Add(dp);
                    dp.UpdateAttributes(
                        DatapointAttributes.LongDescription |
                        DatapointAttributes.ValueDescription);
                    // Each selected datapoint is shown once with refreshed descriptions before
                    // live values start arriving from the module.
                    OpenNETCF.IoC.RootWorkItem.Invoke(new Action(delegate
                    {
                        this.view.UpdateDatapointValues(dp);
                    }));
                }
                this.module.SubscribeDatapoints(updatedDPs);
            }
        }
        #endregion view_SubscribeAssociatedDPs

        #region view_UnsubscribeAssosicatedDPs

        /// <summary>
        /// unsubscribe Associated Datapoints.
        /// </summary>
        /// <param name="sender">sneder</param>
        /// <param name="e">e</param>
        private void view_UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            // The null check matters because Dispose sets subscribedDps to null.
            if (this.subscribedDps != null && this.subscribedDps.Count > 0)
            {
                this.module.UnsubscribeDatapoints(subscribedDps);
                // Clearing prevents Dispose from unsubscribing the same datapoints a second time.
                this.subscribedDps.Clear();
            }

            if (this.quitBtnClicked)
            {
                this.module.UnsubscribeDatapoints();
            }
        }

        #endregion view_SubscribeAssosicatedDPs

        #region ParseMessage

        /// <summary>
        /// Parses the message received from tool
        /// </summary>
        /// <param name="message">messge sent by tool</param>
        public void ParseMessage(string message)
        {
            int i = 0;
            // Trailing "§" separators are removed first so splitting does not yield empty final
            // fields.
            message = message.TrimEnd(new char[] { '§' });
            string[] fields = XvdsClient.SplitXvdsMessage(message);

            while (i < fields.Length)
            {
                int commandID;
                // A field that is not a command id stops parsing for the rest of the message.
                if (!Dorvodor.IQ.Common.ParseHelper.TryParse(fields[i++], out commandID))
                {
                    return;
                }

                switch (commandID)
                {
                    #region  TestCommand.NotifyStartTest
                    // NotifyStartTest reads four fields: form id, test datapoint id, associated
                    // category id and one more integer.
                    case (int)TestCommand.NotifyStartTest:
                        {
                            this.formID = int.Parse(fields[i++]);
                            uint test = Convert.ToUInt32(fields[i++], System.Globalization.CultureInfo.InvariantCulture); /* 11003 */
                            this.datapoint = module.CreateDatapoint(test);
                            this.datapoint.UpdateAttributes(
                                    DatapointAttributes.LongDescription |
                                    DatapointAttributes.ValueDescription);
                            this.datapoint.UpdateDescriptions();
                            // The action is always null at this point, so the delegate is always
                            // assigned.
                            Action action = null;
                            if (action == null)
                            {
                                action = delegate { this.view.TestName = this.datapoint.LongDescription; };
                            }

                            OpenNETCF.IoC.RootWorkItem.Invoke(action);

                            int associatedCatId = Convert.ToInt32(fields[i++], System.Globalization.CultureInfo.InvariantCulture);
                            //// /* NOT ASSOCIATED -1 */
                            // Get associated parameters
                            if (GetAssociatedParameters(associatedCatId) > 0)
                            {
                                // The null sender and args reuse the view-triggered subscribe path
                                // for the associated parameters.
                                this.view_SubscribeAssociatedDPs(null, null);
                            }

                            // This field is parsed only to advance past it; the value is
                            // discarded.
                            Convert.ToInt32(fields[i++], System.Globalization.CultureInfo.InvariantCulture);
                            // Live values are routed to the view only from here on; a second
                            // NotifyStartTest adds a second handler, which DetachEventHandlers
                            // removes only once.
                            this.module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);
                        }

                        break;
                    #endregion TestCommand.NotifyStartTest

                    #region TestCommand.DisplayMessageOnExit
                    // DisplayMessageOnExit carries a display flag (nonzero means true), the
                    // message text and its lifetime, then three more fields.
                    case (int)TestCommand.DisplayMessageOnExit:
                        {
                            this.displayOnExit = int.Parse(fields[i++]) != 0;
                            this.messageExit = fields[i++];
                            this.lifeTimeExit = int.Parse(fields[i++]);
                            Action action = null;
                            if (action == null)
                            {
                                action = delegate
                                {
                                    this.view.SetDisplayOnExit(messageExit, lifeTimeExit);
                                };
                            }

                            OpenNETCF.IoC.RootWorkItem.Invoke(action);
                            // The three fields after the lifetime are skipped unread, keeping the
                            // index in step with the next command.
                            i += 3;      //// WRong Length Field is 8 remaning 3 are for istype Boolean and Icon
                        }

                        break;
                    #endregion  TestCommand.DisplayMessageOnExit

                    #region  TestCommand.AdditionalInstructions
                    case (int)TestCommand.AdditionalInstructions:
                        {
                            this.additionalInstructions = fields[i++];
                        }

                        break;
                    #endregion   TestCommand.AdditionalInstructions

                    // Unknown commands pass the remaining fields to the view, which returns how
                    // many it consumed; if it consumes none, the next field is read as a command
                    // id.
                    default:
                        {
                            if (i < fields.Length)
                            {
                                string[] dataFields = new string[fields.Length - i];
                                Array.Copy(fields, i, dataFields, 0, fields.Length - i);
                                int dataSize = 0;
                                Action action = null;
                                if (action == null)
                                {
                                    action = delegate
                                        {
                                            dataSize = this.view.ProcessWorkItem(
                                                (short)commandID, dataFields);
                                        };
                                }

                                OpenNETCF.IoC.RootWorkItem.Invoke(action);

                                // dataSize is read after Invoke returns, so this assumes Invoke
                                // runs the delegate synchronously.
                                i += dataSize;
                            }

                            break;
                        }
                }
            }
        }
        #endregion Parsemessage

        /// <summary>
        /// Detach Event Handlers.
        /// </summary>
        private void DetachEventHandlers()
        {
            this.view.SubscribeAssociatedDataPoints -= new EventHandler(view_SubscribeAssociatedDPs);
            this.view.UnsubscribeAssociatedDatapoints -= new EventHandler(view_UnsubscribeAssosicatedDPs);
            this.view.StartTestButtonClicked -= new EventHandler(view_StartTestButtonClicked);
            this.view.QuitTestButtonClicked -= new EventHandler(view_QuitTestButtonClicked);
            this.view.NavigateBack -= new CancelEventHandler(view_NavigateBack);
            this.view.ShowInfoText -= new EventHandler(view_ShowInfoText);
            this.module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);
        }

        #region IGenericPresenter MEMBERS
        /// <summary>
        /// close old view 
        /// unsubscibe All datapoints
        /// </summary>
        public void Dispose()
        {
            // Handlers are detached first so no value update reaches a view that is being closed.
            DetachEventHandlers();
            if (this.subscribedDps != null && this.subscribedDps.Count > 0)
            {
                this.module.UnsubscribeDatapoints(this.subscribedDps);
                this.subscribedDps.Clear();
                this.subscribedDps = null;
            }

            Utility.CloseView(this.view);
        }
        #endregion
    }
}
