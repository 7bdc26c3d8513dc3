/*
 * Runs a calibration screen where the user picks one listed value for a single datapoint.
 * ParseMessage takes the module's text messages. A start message creates and subscribes the
 * datapoint, builds the item list and reads the tattletale, confirmation and display flags, and
 * later handlers depend on all of these. Choosing an item sends a select request, and its response
 * refreshes the view and then asks for test end. Datapoint events and the view's subscribe events
 * keep values current, and Dispose undoes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Generic.Properties;

namespace Dorvodor.Presenter.Generic.Presenters
{
    public class GenericEnumCalibrationPresenter : IGenericPresenter, IDisposable
    {
        /// <summary>
        /// These raw integers are passed to view.ShowMessage as the buttons and icon. Any result
        /// other than DialogResultYes (6) counts as declining.
        /// </summary>
        private const int MessageBoxButtonsYesNo = 4;
        private const int MessageBoxIconQuestion = 32;
        private const int MessageBoxIconInformation = 64;
        private const int DialogResultYes = 6;

        private IGenericEnumCalibrationView view;
        private Module module;

        private Datapoint datapoint;
        /// <summary>
        /// Created only when the start message's tattletale flag is nonzero. It is never passed to
        /// SubscribeDatapoints; UpdateView re-reads its value each time it runs.
        /// </summary>
        private Datapoint tattletaleDatapoint;
        private List<EnumItem> items;
        private string confirmationMessage;
        private string infoText = string.Empty;
        /// <summary>
        /// When true, the main datapoint's value is never written to DatapointValue, neither by
        /// UpdateView nor by module_DatapointReceived.
        /// </summary>
        private bool disableCurrentValue;
        private bool requiresConfirmation;
        private bool showTattletale;

        /// <summary>
        /// The constructor replaces this list with the caller's list, which may be null. Every use
        /// checks for null first.
        /// </summary>
        private IList<Datapoint> associatedDatapoints = new List<Datapoint>();
        /// <summary>
        /// Holds the list the view last returned from GetDatapointsToSubscribe. The unsubscribe
        /// handler and Dispose pass this whole list to UnsubscribeDatapoints and then clear it.
        /// </summary>
        private IList<Datapoint> subscribedDatapoints = new List<Datapoint>();

        public GenericEnumCalibrationPresenter(Module module, IGenericEnumCalibrationView view, string infoText, List<Datapoint> datapoints)
        {
            this.module = module;
            this.view = view;
            disableCurrentValue = false;
            this.infoText = infoText;
            associatedDatapoints = datapoints;
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(this.infoText);

            this.view.ItemSelected += new EventHandler<GenericEventArgs<EnumItem>>(view_ItemSelected);
            this.view.SubscribeAssociatedDataPoints += new EventHandler(SubscribeAssociatedDatapoints);
            this.view.UnsubscribeAssociatedDatapoints += new EventHandler(UnsubscribeAssociatedDatapoints);
            this.view.ShowInfoText += new EventHandler(view_ShowInfoText);
            this.view.QuitTestButtonClicked += new EventHandler(view_QuitTest);

            // Dispose removes this handler using a new delegate built the same way. That works
            // because delegates compare equal by target and method.
            this.module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);
            this.view.StartButtonText = Resources.Update;
            this.view.QuitButtonText = Resources.Close;
        }

        #region Button Events
        /// <summary>
        /// datapoint is set by the start message; before that, the test name is left empty.
        /// </summary>
        private void view_ShowInfoText(object sender, EventArgs e)
        {
            InfoTextModel info = new InfoTextModel
            {
                Html = infoText,
                TestName = datapoint != null ? datapoint.LongDescription : string.Empty
            };
            ApplicationController.NavigateTo("view:infoscreenview", info);
        }

        /// <summary>
        /// Needs an earlier start message, because datapoint is dereferenced when the request is
        /// built.
        /// </summary>
        private void view_ItemSelected(object sender, GenericEventArgs<EnumItem> e)
        {
            if (requiresConfirmation == true)
            {
                if (view.ShowMessage(confirmationMessage, "Parameter Details",
                    MessageBoxButtonsYesNo, MessageBoxIconQuestion) != DialogResultYes)
                {
                    // if no selected just return
                    return;
                }
            }

            // Both buttons stay disabled until a TestResponseMessage turns them back on. A select
            // response does not re-enable them; it ends the test instead.
            view.StartButtonEnabled = false;
            view.QuitButtonEnabled = false;

            // Builds "command§datapointId§itemId§", with the command written as its integer
            // (format d). For datapoint 300 and item 2, the message ends in "300§2§".
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(CultureInfo.InvariantCulture, "{0:d}§", TestCommand.CalibrationDatapointSelectItem);
            builder.AppendFormat(CultureInfo.InvariantCulture, "{0}§", datapoint.Id);
            builder.AppendFormat(CultureInfo.InvariantCulture, "{0}§", e.Value.Id);

            view.ShowBusyMessage("Updating parameter value...");
            module.SendMessageResponse((short)MessageResponseStatus.Normal, builder.ToString());
        }
        #endregion

        /// <summary>
        /// Both callers run this through RootWorkItem.Invoke. The main value is shown with its
        /// units; the tattletale line is its long description and value joined by a space.
        /// </summary>
        private void UpdateView()
        {
            if ((disableCurrentValue == false) && (datapoint != null))
            {
                datapoint.UpdateAttributes(DatapointAttributes.DatapointValue | DatapointAttributes.Units);
                view.DatapointValue = datapoint.ValueWithUnit;
            }

            if ((showTattletale == true) && (tattletaleDatapoint != null))
            {
                tattletaleDatapoint.UpdateAttributes(DatapointAttributes.DatapointValue);
                tattletaleDatapoint.UpdateDescriptions();
                view.TattletaleDescription = string.Format("{0} {1}", tattletaleDatapoint.LongDescription, tattletaleDatapoint.ValueWithUnit);
            }
        }

        /// <summary>
        /// Sends TestEndRequest as its integer. It is also called straight after a select response,
        /// so a completed selection closes the test.
        /// </summary>
        private void view_QuitTest(object sender, EventArgs e)
        {
            string data = string.Format("{0:d}", TestCommand.TestEndRequest);
            module.SendMessageResponse((short)MessageResponseStatus.Normal, data);
        }

        #region IGenericPresenter Members
        public void ParseMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            // The trailing separator is trimmed first. A message that splits into nothing, or
            // whose first field is empty, is ignored.
            message = message.TrimEnd('§');
            string[] fields = XvdsClient.SplitXvdsMessage(message);
            if ((fields.Length == 0) || (string.IsNullOrEmpty(fields[0])))
            {
                return;
            }

            int fieldIndex = 0;
            // Int32.Parse throws a FormatException on a non-numeric first field. Command numbers
            // not listed in the switch fall through and are ignored.
            TestCommand command = (TestCommand)Int32.Parse(fields[fieldIndex++]);

            switch (command)
            {
                case TestCommand.TestStartMessage:
                    HandleStartSpecialTestMessage(fields);
                    break;
                case TestCommand.CalibrationDatapointSelectItemResponse:
                    // Runs in order: refresh the shown values, drop the busy message, then request
                    // test end.
                    RootWorkItem.Invoke(new Action(delegate
                    {
                        UpdateView();
                        view.HideBusyMessage();
                        view_QuitTest(this, null);
                    }));
                    break;
                case TestCommand.TestResponseMessage:
                    RootWorkItem.Invoke(new Action(delegate
                    {
                        view.HideBusyMessage();
                        view.StartButtonEnabled = true;
                        view.QuitButtonEnabled = true;
                        // fieldIndex is 1 here. So fields[1] is the message text, fields[2] is
                        // passed as ShowMessage's buttons argument, and fields[3] is read as a
                        // status number.
                        string[] field = fields;
                        string strMsg = field[fieldIndex++];
                        int msgType = Convert.ToInt32(field[fieldIndex++]);
                        int status = Convert.ToInt32(field[fieldIndex++]);                        
                        view.ShowMessage(strMsg, "Parameter Details", msgType, MessageBoxIconInformation);   
                    }));
                    break;
            }
        }

        /// <summary>
        /// Field layout: [0] is the command, [1] and [3] are skipped, [2] is the main datapoint id
        /// and [4] is the item count (empty means 0). Then come text,id pairs, a tattletale flag,
        /// its datapoint id if the flag is nonzero, a confirmation flag, its message if that flag
        /// is nonzero, and an optional display-disable flag. Example with count 2 and both flags 0:
        /// items fill 5 to 8, the tattletale flag is at 9, the confirmation flag at 10, and the
        /// disable flag at 11 only if Length &gt; 11.
        /// </summary>
        private void HandleStartSpecialTestMessage(string[] fields)
        {
            int fieldIndex = 1;
            UInt32 datapointId = UInt32.Parse(fields[++fieldIndex]);
            datapoint = module.CreateDatapoint(datapointId);
            datapoint.UpdateDescriptions();
            datapoint.UpdateAttributes(DatapointAttributes.DatapointValue | DatapointAttributes.Units);
            RootWorkItem.Invoke(new Action(delegate
            {
                view.TestName = datapoint.LongDescription;
            }));

            // The main datapoint is subscribed before the rest of the message is parsed. Dispose
            // unsubscribes it.
            module.SubscribeDatapoints(new List<Datapoint> { datapoint });
            fieldIndex++;

            int count = 0;
            if (!string.IsNullOrEmpty(fields[++fieldIndex]))
            {
                count = Convert.ToInt32(fields[fieldIndex], CultureInfo.InvariantCulture);
            }

            items = new List<EnumItem>();

            for (int i = 0; i < count; i++)
            {
                string item = fields[++fieldIndex];
                int id = Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                // Entries reading NA or N/A, in any letter case, are dropped. Their id field is
                // still consumed, so the text,id pairs stay aligned.
                if ((string.Compare(item, "NA", StringComparison.OrdinalIgnoreCase) != 0) && (string.Compare(item, "N/A", StringComparison.OrdinalIgnoreCase) != 0))
                {
                    items.Add(new EnumItem(id, item));
                }
            }

            // Flags are integers: 0 means false and any other number means true.
            showTattletale = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));

            if (showTattletale == true)
            {
                UInt32 id = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
                tattletaleDatapoint = module.CreateDatapoint(id);
            }

            requiresConfirmation = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));

            if (requiresConfirmation == true)
            {
                confirmationMessage = fields[++fieldIndex];
            }

            // The trailing flag is read only when at least one field follows the current one.
            if (fields.Length > (fieldIndex + 1))
            {
                disableCurrentValue = Convert.ToBoolean(Convert.ToInt32(fields[++fieldIndex], CultureInfo.InvariantCulture));
            }


            if(associatedDatapoints != null && associatedDatapoints.Count > 0)
            {
                ShowAssociatedParameters();
                SubscribeAssociatedDatapoints(null, null);
            }

            // UpdateView runs only after disableCurrentValue and the tattletale fields are set,
            // because it reads them.
            RootWorkItem.Invoke(new Action(delegate
            {
                view.SetDisplayedItems(items);
                UpdateView();
                view.ProcessLineControls();
            }));
        }

        /// <summary>
        /// Refreshes the description, value and units of each associated datapoint, then hands the
        /// list to the view. Does nothing for a null or empty list.
        /// </summary>
        public void ShowAssociatedParameters()
        {
            if(associatedDatapoints == null || associatedDatapoints.Count == 0)
            {
                return;
            }
            
            foreach(Datapoint dp in associatedDatapoints)
            {
                dp.UpdateDescriptions();
                dp.UpdateAttributes(DatapointAttributes.DatapointValue | DatapointAttributes.Units);
            }
            
            RootWorkItem.Invoke(new Action(delegate
            {
                view.ShowParameters(associatedDatapoints);
            }));
        }

        /// <summary>
        /// Each received datapoint is refreshed first. The main datapoint's bare value, without
        /// units, goes to DatapointValue only when display is enabled and the value is not "N/A".
        /// In every other case, and for all other datapoints, the view receives the datapoint
        /// through UpdateDatapoint.
        /// </summary>
        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            e.Datapoint.UpdateAttributes(DatapointAttributes.DatapointValue | DatapointAttributes.Units);
            if (e.Datapoint == datapoint && !disableCurrentValue && e.Datapoint.Value != "N/A")
            {
                RootWorkItem.Invoke(new Action(delegate
                {
                    view.DatapointValue = e.Datapoint.Value;
                }));
            }
            else
            {
                RootWorkItem.Invoke(new Action(delegate
                {
                    view.UpdateDatapoint(e.Datapoint);
                }));
            }
        }

        private void SubscribeAssociatedDatapoints(object sender, EventArgs e)
        {
            RootWorkItem.Invoke(new Action(delegate
            {
                // The count check below reads this list, so it relies on Invoke having run the
                // delegate before returning.
                subscribedDatapoints = view.GetDatapointsToSubscribe();
            }));

            if(subscribedDatapoints.Count > 0)
            {
                List<Datapoint> subscriptions = new List<Datapoint>();
                // This loop variable hides the datapoint field; the main datapoint is not touched
                // here.
                foreach (Datapoint datapoint in subscribedDatapoints)
                {
                    // Datapoints the module already subscribes are skipped. Only new ones are
                    // subscribed and refreshed in the view.
                    if (!module.SubscribedDatapoints.Contains(datapoint))
                    {
                        subscriptions.Add(datapoint);
                        datapoint.UpdateAttributes(DatapointAttributes.DatapointValue | DatapointAttributes.Units);
                        RootWorkItem.Invoke(new Action(delegate
                        {
                            view.UpdateDatapoint(datapoint);
                        }));
                    }
                }

                module.SubscribeDatapoints(subscriptions);
            }
        }

        /// <summary>
        /// The list is cleared after unsubscribing, so a second call does nothing until the view
        /// supplies a new list.
        /// </summary>
        private void UnsubscribeAssociatedDatapoints(object sender, EventArgs e)
        {
            if (subscribedDatapoints != null && subscribedDatapoints.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDatapoints);
                subscribedDatapoints.Clear();
            }
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Removes the module handler, unsubscribes the main datapoint and the view-chosen ones,
        /// then closes the view through Utility.CloseView. subscribedDatapoints is set to null only
        /// when it held entries.
        /// </summary>
        public void Dispose()
        {
            module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);

            if (datapoint != null)
            {
                module.UnsubscribeDatapoints(new List<Datapoint> { datapoint });
                datapoint = null;
            }

            if (subscribedDatapoints != null && subscribedDatapoints.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDatapoints);
                subscribedDatapoints.Clear();
                subscribedDatapoints = null;
            }

            //dispose of view
            Utility.CloseView(view);
        }

        #endregion
    }
}
