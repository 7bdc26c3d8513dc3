using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.Presenter.Generic.Model;
using Dorvodor.IQ.Common;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// Presenter for the password screen. It turns module messages 201, 206, 215 and 217 into
    /// password entries, and sends entered values back. The lists below hold 1-based level numbers
    /// as strings, exactly as the module sent them.
    /// </summary>
    public class GenericEnterPasswordPresenter : IGenericPresenter
    {
        // IQ module to which this presenter belongs
        private Module module;

        // Datapoints associated with this test
        private IList<Datapoint> subscribedDps = new List<Datapoint>();

        // Datapoints added as parameters
        private IList<Datapoint> associatedDps = new List<Datapoint>();

        // The view for the Enter Password Presenter
        private IEnterPasswordView view;

        // An info screen html for presentation
        private string infoText = string.Empty;

        // A test ID value passed to the info screen when the info button is clicked
        public int testID;

        /// <summary>
        /// Character limits that every entry created by the next 201 message receives. A MIN or MAX
        /// sub-command in that message overrides them.
        /// </summary>
        private int minimum;
        private int maximum;

        // Stores the names of the input fields specified by the user
        private List<string> specifiedNamed;

        // Holds input level indices to ask for
        private List<string> askPasswordList;
        // Holds input level indices to indicate as needed
        private List<string> neededPasswordList;
        // Holds input level indices that have been entered
        private List<string> setPasswordList;
        // Holds input level indices that are incorrect
        private List<string> wrongPasswordList;

        // Holds all the entries to be added to the view
        private List<PasswordEntry> PasswordEntries;

        /// <summary>
        /// Creates a presenter designed to display password entries and gather input.
        /// </summary>
        /// <param name="module">The IQ Module to which this presenter belongs.</param>
        /// <param name="view">This is the generic enter password view.</param>
        /// <param name="infoTextHTML">Html info text.</param>
        /// <param name="parameters">A list of associated datapoints.</param>
        public GenericEnterPasswordPresenter(Module module, IEnterPasswordView view, string infoTextHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.view = view;

            // Hide info button if there is no info text
            infoText = infoTextHTML;
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(infoText);

            // Save associated datapoints
            this.associatedDps = parameters;

            // Set defaults
            minimum = 0;
            // 255 is also the value the MAX sub-command falls back to when its value does not
            // parse.
            maximum = 255;
            specifiedNamed = new List<string>();
            askPasswordList = new List<string>();
            neededPasswordList = new List<string>();
            setPasswordList = new List<string>();
            wrongPasswordList = new List<string>();
            PasswordEntries = new List<PasswordEntry>();

            // Subscribe to events fired by the view
            this.view.StartTestButtonClicked += this.StartTestButtonClicked;
            this.view.QuitTestButtonClicked += this.QuitTestButtonClicked;
            this.view.ShowInfoText += new EventHandler(view_ShowInfoText);

            // Setup initial button and label values
            this.view.Information = Resources.EnterPasswordInstructions;
            this.view.StartButtonText = Resources.Send;
            this.view.QuitButtonText = Resources.Close;
        }

        /// <summary>
        /// Handles the "Start Test" message. Creates entries for the view.
        /// </summary>
        /// <param name="fields">A string array of message fields.</param>
        /// <param name="fieldIndex">The index for the next expected field in the string array.</param>
        private void HandleStartSpecialTestMessage(string[] fields, ref int fieldIndex)
        {
            int levelsNeeded;
            string[] areaName;
            int remainingLength, i;
            PasswordEntry entry;

            // Retrieve the number of levels needed
            fieldIndex++;
            // The field just skipped is not read. The parse result is ignored too, so if the count
            // does not parse, levelsNeeded is whatever TryParse leaves and the loop below may
            // create no entries.
            ParseHelper.TryParse(fields[fieldIndex++], out levelsNeeded);

            // Get the array of subcommands from the message and handle them
            remainingLength = fields.Length - fieldIndex;
            // Every field after the level count is taken as a KEY=value sub-command. Take the
            // example "201§x§3§MIN=4§NAMES=A;B". After the count, remainingLength is 2.
            areaName = new string[remainingLength];
            Array.Copy(fields, fieldIndex, areaName, 0, remainingLength);
            fieldIndex += remainingLength;
            // This must run before the entries are built, because the entries read the names and
            // limits it stores.
            HandleSubCommand(areaName);

            // Create an entry for each level
            for (i = 0; i < levelsNeeded; i++)
            {
                // Entry numbers run from 1, so the names list at position i belongs to level i +
                // 1.
                entry = new PasswordEntry
                {
                    Name = SetPasswordNameByIndex(i),
                    Index = i + 1,
                    MaximumCharacterLimit = maximum,
                    MinimumCharacterLimit = minimum,
                    AllowableKeyPress = KeyPressType.HexicaDecimal
                };

                // Entries are only ever added, never cleared. A second 201 message would append a
                // second set of entries after the first.
                PasswordEntries.Add(entry);
            }

            // Update the password entries using the lists created by HandleSubCommand
            Update("NEED");
            Update("ASK");
            Update("SET");
            Update("WRONG");

            // Present the list of entries to the view
            RootWorkItem.Invoke(() =>
            {
                view.SetPasswordEntries(PasswordEntries);
            });
        }

        /// <summary>
        /// Handles updating the view when a message indicates success.
        /// </summary>
        /// <param name="fields">A string array of message fields.</param>
        /// <param name="fieldIndex">The index for the next expected field in the string array.</param>
        private void HandleUpdateSuccess(string[] fields, ref int fieldIndex)
        {
            int remainingLength, commandToSet;
            string[] areaName;
            Action commandAction = null;

            // Throws on a non-numeric field. Only subcommand 5 is acted on, and any other value
            // leaves the screen unchanged.
            commandToSet = int.Parse(fields[fieldIndex++]);

            // The process to gain access has completed successfully, ask for password entry
            if (commandToSet == 5)
            {
                // Get the array of subcommands from the message and handle them
                remainingLength = fields.Length - fieldIndex;
                areaName = new string[remainingLength];
                Array.Copy(fields, fieldIndex, areaName, 0, remainingLength);
                fieldIndex += remainingLength;
                HandleSubCommand(areaName);

                // Update the password entries using the lists created by HandleSubCommand
                Update("ASK");
                Update("SET");
                Update("WRONG");

                // Present the list of updated entries to the view
                commandAction = (() =>
                {
                    view.SetPasswordEntries(PasswordEntries);
                });

                RootWorkItem.Invoke(commandAction);
            }
        }

        /// <summary>
        /// Handles the process of stopping the test.
        /// </summary>
        private void HandleStopTest()
        {
            // Stop the test
            Utility.StopTest(module);
        }

        /// <summary>
        /// Sets the name for a password entry based on the index.
        /// </summary>
        /// <param name="index">The index for the entry's name.</param>
        /// <returns>A string with the entry's name.</returns>
        private string SetPasswordNameByIndex(int index)
        {
            // A blank or missing name falls back to "Level n:". For example, index 1 with no names
            // gives "Level 2:".
            if (specifiedNamed.Count > index && !string.IsNullOrEmpty(specifiedNamed[index]))
                return specifiedNamed[index];
            else
                return string.Format("{0} {1}:", Resources.Level, index + 1);
        }

        /// <summary>
        /// Splits a string array, handling each command individually.
        /// </summary>
        /// <param name="subCommands">The string array of subcommands to handle.</param>
        private void HandleSubCommand(string[] subCommands)
        {
            // Holds an action that is run against the UI thread
            Action commandAction;

            foreach (string subCommand in subCommands)
            {
                commandAction = null;

                // A sub-command with no '=' has only one piece. INFO, MIN and MAX read pieces[1]
                // without checking its length. A value that itself contains '=' is cut at that
                // '='.
                string[] pieces = subCommand.Split(new char[] { '=' });
                string commandToHandle = pieces[0];

                // Handle each command separately
                switch (commandToHandle)
                {
                    // Update the label containing the information text
                    case "INFO":

                        // Schedule the action for the UI thread
                        if (commandAction == null)
                            commandAction = (() =>
                            {
                                view.Information = string.IsNullOrEmpty(pieces[1]) ? 
                                    Resources.EnterPasswordInstructions : pieces[1];
                            });

                        break;

                    // Store minimum length
                    case "MIN":

                        // Attempt to parse value, use default if unsuccessful
                        minimum = ParseHelper.TryParse(pieces[1], out minimum) ? minimum : 0;

                        break;

                    // Store maximum length
                    case "MAX":

                        // Attempt to parse value, use default if unsuccessful
                        maximum = ParseHelper.TryParse(pieces[1], out maximum) ? maximum : 255;

                        break;

                    // Store the level names
                    case "NAMES":
                        // Each list is replaced as a whole, never merged. An empty value clears
                        // the list.
                        specifiedNamed = pieces.Length >= 2 && !string.IsNullOrEmpty(pieces[1])
                                            ? pieces[1].Split(new[] { ';' }).ToList()
                                            : new List<string>();
                        break;

                    // Hold onto which indices need a password to perform the test
                    case "NEED":
                        neededPasswordList = pieces.Length >= 2 && !string.IsNullOrEmpty(pieces[1])
                                                   ? pieces[1].Split(new[] { ';' }).ToList()
                                                   : new List<string>();
                        break;

                    // Hold onto which indices the user must type in
                    case "ASK":
                        askPasswordList = pieces.Length >= 2 && !string.IsNullOrEmpty(pieces[1])
                                                  ? pieces[1].Split(new[] { ';' }).ToList()
                                                  : new List<string>();
                        break;

                    // Hold onto which indices has a password entered
                    case "SET":
                        setPasswordList = pieces.Length >= 2 && !string.IsNullOrEmpty(pieces[1])
                                                  ? pieces[1].Split(new[] { ';' }).ToList()
                                                  : new List<string>();
                        break;

                    // Hold onto which indices need correction
                    case "WRONG":
                        wrongPasswordList = pieces.Length >= 2 && !string.IsNullOrEmpty(pieces[1])
                                                  ? pieces[1].Split(new[] { ';' }).ToList()
                                                  : new List<string>();
                        break;
                }

                if (commandAction != null)
                    RootWorkItem.Invoke(commandAction);
            }
        }

        /// <summary>
        /// Iterates the list of password entries, and updates them based on the key provided.
        /// </summary>
        /// <param name="key">The key represeting a list to crawl through for password entries
        /// to update.</param>
        private void Update(string key)
        {
            // An unknown key leaves the list empty, so nothing is updated.
            List<string> selectedList = new List<string>();
            PasswordState selectedState = PasswordState.Default;
            bool markAsNeeded = false;

            // Define type of update to perform
            switch (key)
            {
                case "NEED":
                    markAsNeeded = true;
                    selectedState = PasswordState.Ask;
                    selectedList = neededPasswordList;
                    break;
                case "ASK":
                    selectedState = PasswordState.Ask;
                    selectedList = askPasswordList;
                    break;
                case "SET":
                    selectedState = PasswordState.Entered;
                    selectedList = setPasswordList;
                    break;
                case "WRONG":
                    selectedState = PasswordState.Incorrect;
                    selectedList = wrongPasswordList;
                    break;
            }

            int tempConversion;

            // Update state for each entry specified in the list
            foreach (string line in selectedList)
            {
                // Attempt to parse entry index and update state
                if (ParseHelper.TryParse(line, out tempConversion))
                {
                    // The number is 1-based. A level outside 1..entry count throws
                    // ArgumentOutOfRangeException.
                    PasswordEntries[tempConversion - 1].State = selectedState;

                    // Required is only ever set to true here. Nothing shown clears it.
                    if (markAsNeeded)
                        PasswordEntries[tempConversion - 1].Required = markAsNeeded;
                }
            }
        }

        /// <summary>
        /// Handles when the start test button is clicked, sends a response message.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void StartTestButtonClicked(object sender, EventArgs e)
        {
            // Create two string builders for creating the correct response message
            StringBuilder builderRequired = new StringBuilder();
            // The reply is built as "207§ASK=i;j;§k=value§...". Ask-state levels left blank go in
            // the ASK list, and filled levels follow as index=value pairs. Entries in the Entered
            // or Incorrect state are not sent at all.
            StringBuilder builderOptional = new StringBuilder();

            // Open the 'optional' portion
            builderOptional.Append("ASK=");

            // Iterate through each entry and gather either requirement or closure or request code
            foreach (PasswordEntry entry in PasswordEntries)
            {
                // Determine if the value wasn't value or was empty
                if (entry.State == PasswordState.Ask)
                {
                    // If the value has a key, it was required
                    if (!string.IsNullOrEmpty(entry.Value))
                    {
                        builderRequired.Append(entry.Index);
                        builderRequired.Append('=');
                        builderRequired.Append(entry.Value);
                        // Each pair ends in '§', so the message also ends in '§'. ParseMessage
                        // trims this same separator on input.
                        builderRequired.Append('§');
                    }
                    // Otherwise it was desired by the module
                    else
                    {
                        builderOptional.Append(entry.Index);
                        builderOptional.Append(';');
                    }
                }
            }

            // Close the optional portion
            builderOptional.Append('§');

            // Create actual message with command code 207
            string message = string.Format("{0:d}§", TestCommand.ConnectResponse) +
                             builderOptional + builderRequired.ToString();

            // Send the message over the wire
            module.SendMessageResponse(0, message);
        }

        /// <summary>
        /// Handles when the quit test button is clicked, sends a response message.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void QuitTestButtonClicked(object sender, EventArgs e)
        {
            // Define and populate the response message
            string message = string.Format("{0:d}§", TestCommand.AbortTest);

            // Send the message
             module.SendMessageResponse(0,message);
        }

        /// <summary>
        /// Displays a message alerting the user that this feature is not implemented yet.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void view_DisablePassword(object sender, EventArgs e)
        {
            // Display a message informing the user that this feature is not implemented yet
            RootWorkItem.Invoke((() => {
                view.ShowMessage("This feature is not implemented yet.");
            }));
        }

        /// <summary>
        /// Loads the info button screen for this type of test.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void view_ShowInfoText(object sender, EventArgs e)
        {
            var model = new InfoTextModel { Html = this.infoText, TestId = testID };

            ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        #region IGenericPresenter Members

        /// <summary>
        /// Parses a given message and determines what tokens need to be processed.
        /// </summary>
        /// <param name="message">The full message to be parsed.</param>
        public void ParseMessage(string message)
        {
            // Trim the end
            short command = 0;
            // Trailing separators are removed so that Split does not produce an empty last field.
            message = message.TrimEnd('§');
            string[] fields = message.Split('§');
            int fieldIndex = 0;

            // Parse the command
            command = short.Parse(fields[fieldIndex++]);

            // Handle the message based on the command type
            switch (command)
            {
                // This is holds access for the enter password mechanism.
                case (short)TestCommand.StartTest:

                    HandleStartSpecialTestMessage(fields, ref fieldIndex);

                    break;

                // The updating of values has succeeded.
                case (short)TestCommand.UpdateSuccess:

                    HandleUpdateSuccess(fields, ref fieldIndex);

                    break;

                // The test must be closed.
                case (short)TestCommand.StopTest:

                    HandleStopTest();

                    break;

                // This is used to display the results.
                case (short)TestCommand.UpdateFailure:

                    // The fields are read when the UI thread runs the action, not when it is
                    // queued. fieldIndex is captured by the closure. Three fields are expected:
                    // text, then two integers for ShowMessage.
                    Action displayResults = () =>
                    {
                        view.HideBusyMessage();

                        view.StartButtonEnabled = true;
                        view.QuitButtonEnabled = true;

                        view.ShowMessage(fields[fieldIndex++], 
                            "Parameter Details", Convert.ToInt32(fields[fieldIndex++]), 
                            Convert.ToInt32(fields[fieldIndex++]));
                    };

                    RootWorkItem.Invoke((displayResults));

                    break;
            }

        }

        /// <summary>
        /// Retrieves the Iq Id for the first parameter. Only one parameter at a time is supported.
        /// </summary>
        /// <param name="associatedCatId">The Id of the category.</param>
        /// <returns>Iq Id of the datapoint or 0 if none is present.</returns>
        public int GetAssociatedParameters(int associatedCatId)
        {
            // Always returns 0. This presenter reports no associated parameter.
            return 0;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// subscribedDps is never filled in this class, so the unsubscribe branch only runs if a
        /// caller adds to it.
        /// </summary>
        public void Dispose()
        {
            // Unsubscribe any datapoints
            if (subscribedDps != null && subscribedDps.Count() > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                subscribedDps = null;
            }

            // Close the view on the UI thread.
            RootWorkItem.Invoke((() => {
                Utility.CloseView(view);
            }));
        }

        #endregion
    }
}
