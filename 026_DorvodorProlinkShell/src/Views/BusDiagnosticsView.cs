/*
 * Shows live bus traffic and per-module message rates, and turns user actions into events for
 * whatever subscribes. While Connected is true and the view is active, a timer raises
 * MessageTimerEvent on each tick. AddMessageList and UpdateModuleList fill the two lists: the
 * message list holds at most ten rows, and the module list stays sorted by name. The Start/Stop
 * button disables both buttons, raises OpenConnection or CloseConnection, and the buttons are
 * enabled again only when Connected is assigned. BusStatus sets the indicator image and label, and
 * the indicator flashes while Checking; an error shown through ShowRp1210Error freezes the message
 * list until the next connect clears it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Dorvodor.IQ.BusDiagnostics;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class BusDiagnosticsView : Prolink.Controls.ProlinkView, IBusDiagnosticsView
    {
        /// <summary>
        /// Caps the message rows kept on screen (through FetchMessageListSize) and is also the
        /// starting capacity of messageBuilder.
        /// </summary>
        private const int InitialModuleListSize = 10;
        /// <summary>
        /// Number of leading bytes in each message that GetMessageString skips and does not show.
        /// </summary>
        private const int TimeStampByteCount = 5;
        private const string Space = " ";
        private const string MsgPerSecFormat = "{0:0.0}";

        /// <summary>
        /// Last status applied; the setter compares against it, so the indicator is redrawn only
        /// when the status changes.
        /// </summary>
        private BusStatus busStatus;
        /// <summary>
        /// Maps each module name to its row in listViewDiagnostics, in the same order as the list
        /// view rows, so IndexOfKey gives the insertion index; UpdateView clears it together with
        /// the list view.
        /// </summary>
        private SortedList<string, ListViewItem> moduleList;
        /// <summary>
        /// Set by ShowRp1210Error to make AddMessageList return early; cleared only when UpdateView
        /// runs while connected.
        /// </summary>
        private bool lockMessages;
        private bool connected;
        /// <summary>
        /// Flipped on each timerFlash tick to alternate the indicator image.
        /// </summary>
        private bool flashBusStatus;
        private String connectionSpeed;
        /// <summary>
        /// Reused for every message string, so no new builder is created per row.
        /// </summary>
        private StringBuilder messageBuilder;


        public event EventHandler<GenericEventArgs<string>> ProtocolChanged;
        public event EventHandler OpenConnection;
        public event EventHandler CloseConnection;
        /// <summary>
        /// Raised on each timerUpdateMessages tick, which runs only while connected and the view is
        /// active.
        /// </summary>
        public event EventHandler MessageTimerEvent;

        public BusDiagnosticsView()
        {
            InitializeComponent();
            messageBuilder = new StringBuilder(InitialModuleListSize);
            moduleList = new SortedList<string, ListViewItem>();
        }

        public override void OnActivated()
        {
            // UpdateView runs first, so the buttons and labels match the connection state before
            // the message timer resumes.
            UpdateView();
            timerUpdateMessages.Enabled = connected;
            base.OnActivated();
        }

        public override void OnDeactivated()
        {
            // Both timers stop while the view is hidden; OnActivated restarts only the message
            // timer.
            timerFlash.Enabled = false;
            timerUpdateMessages.Enabled = false;
            base.OnDeactivated();
        }

        #region Public Properties

        public BusStatus BusStatus
        {
            get { return busStatus; }
            set
            {
                // Assigning the same status again does nothing.
                if (busStatus != value)
                {
                    busStatus = value;
                    UpdateBusStatus();
                }
            }
        }

        /// <summary>
        /// Indicate if the bus has been opened and messages are being captured.
        /// </summary>
        public bool Connected
        {
            get { return connected; }
            set
            {
                if (connected != value)
                {
                    connected = value;
                    // Becoming connected also clears both lists and the error lock, through
                    // UpdateView.
                    timerUpdateMessages.Enabled = connected;
                    UpdateView();
                }
                // Runs whether or not the value changed: buttonToggle_Click disables both buttons,
                // and assigning Connected turns them back on, even when the value stays the same.
                buttonBack.Enabled = true;
                buttonToggle.Enabled = true;
            }
        }

        /// <summary>
        /// Get or set the connection baud rate.
        /// </summary>
        public string ConnectionSpeed
        {
            get { return connectionSpeed;}
            set
            {
                if (connectionSpeed != value)
                {
                    // While connected, UpdateView also clears the message and module lists, so a
                    // new speed restarts the display.
                    connectionSpeed = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Get the number of messages requested in the next read.
        /// </summary>
        public short FetchMessageListSize
        {
            // Always ten; the int constant fits in a short, so it converts implicitly.
            get { return InitialModuleListSize; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Show/Display an RP1210 error.
        /// This is not the J1939 defined diagnostic bus messages.
        /// </summary>
        public void ShowRp1210Error(string message)
        {
            // From here on AddMessageList ignores new data, so the error stays visible instead of
            // scrolling away.
            lockMessages = true;
            if (listViewMessages.Items.Count > 0)
            {
                // Removes enough of the oldest rows that the error still fits within ten: with 10
                // rows it removes 1, and with 3 rows it removes none.
                int removecount = Math.Max(0, listViewMessages.Items.Count - this.FetchMessageListSize + 1);
                for (int count = 0; count < removecount; ++count)
                {
                    listViewMessages.Items.RemoveAt(0); 
                }
            }
            listViewMessages.Items.Add(new ListViewItem(message));
        }

        /// <summary>
        /// Add a list of messages.
        /// </summary>
        /// <param name="messageList">Diagnostic bus messages</param>
        public void AddMessageList(List<List<byte>> messageList, int messageCount)
        {
            if (lockMessages)
            {// keeps views from scrolling once an error page has been displayed.
                return;
            }

            // stop notifications/update of the view
            listViewMessages.BeginUpdate();

            // At most ten messages are taken, starting from the front of messageList, which must
            // hold at least that many entries.
            int numberToAdd = Math.Min(FetchMessageListSize, messageCount);

            // Taken only when a full batch of ten arrives on a list that is already full; for
            // example, 10 rows and messageCount 25 take this path.
            if (numberToAdd == FetchMessageListSize &&
                listViewMessages.Items.Count == FetchMessageListSize)
            {// Get the fastest update if we can.
                // Once the list is full, we are always replacing the previous
                // entry so simply change out the text on the already existing
                // list view items.
                AddMessageListReplaceAll(messageList);
            }
            else
            {// Still growing, more complex approach
                // truncate/remove old items if we've added some already
                int origItems = listViewMessages.Items.Count;
                // Drops the oldest rows to make room: with 7 rows and 5 new messages, 2 rows are
                // removed so the list ends at 10.
                int overCount = Math.Max((numberToAdd + origItems) - FetchMessageListSize, 0);
                for (int count = 0; count < overCount; ++count)
                {
                    listViewMessages.Items.RemoveAt(0);
                }

                int startIdx = listViewMessages.Items.Count;
                int endIdx = startIdx + numberToAdd;
                for (int idx = startIdx; idx < endIdx; ++idx)
                {
                    // Row idx maps to entry idx - startIdx of messageList, so new messages are
                    // appended in the order given.
                    string messageStr = GetMessageString(messageList[idx - startIdx]);
                    ListViewItem item = new ListViewItem(messageStr);
                    listViewMessages.Items.Add(item);
                }
            }
            // enable update/notifications
            listViewMessages.EndUpdate();
        }

        /// <summary>
        /// Set the list of protocols to show in the combo box.
        /// </summary>
        public void ShowProtocols(IEnumerable<string> protocols)
        {
            prolinkComboBoxProtocols.BeginUpdate();
            // Old entries are removed first, so a repeat call replaces the list instead of
            // appending; a null protocols leaves the box empty.
            prolinkComboBoxProtocols.Items.Clear();
            
            if (protocols != null)
            {
                foreach (string protocol in protocols)
                {
                    prolinkComboBoxProtocols.Items.Add(protocol);

                }
            }

            prolinkComboBoxProtocols.EndUpdate();
            
            if (prolinkComboBoxProtocols.Items.Count > 0)
            {
                // Preselects the first protocol whenever there is at least one.
                prolinkComboBoxProtocols.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Update the module list.
        /// </summary>
        /// <param name="moduleList">Sorted list of module name and messages per second pairs</param>
        public void UpdateModuleList(SortedList<string, double> moduleList)
        {
            // Here moduleList is the parameter, which hides the field of the same name;
            // UpdateModule works on the field.
            foreach(KeyValuePair<string, double> pair in moduleList)
            {
                UpdateModule(pair.Key, pair.Value);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Requires ten existing rows and at least ten entries in messageList; the rows keep their
        /// objects and only their text changes.
        /// </summary>
        private void AddMessageListReplaceAll(List<List<byte>> messageList)
        {
            for (int count = 0; count < this.FetchMessageListSize; ++count)
            {
                listViewMessages.Items[count].Text = GetMessageString(messageList[count]);
            }
        }

        private string GetMessageString(List<byte> message)
        {
            // clear out the string builder.
            messageBuilder.Length = 0;
            // Bytes from index 5 on are written as decimal numbers, each followed by a space; for
            // example, bytes 1,2,3,4,5,18,255 give "18 255 ", and a message of five bytes or fewer
            // gives an empty string.
            for (int idx = TimeStampByteCount; idx < message.Count; ++idx)
            {
                messageBuilder.Append(message[idx]);
                messageBuilder.Append(Space);
            }
            return messageBuilder.ToString();
        }

        private void UpdateModule(string moduleName, double moduleMsgPerSec)
        {
            ListViewItem item;
            if (moduleList.TryGetValue(moduleName, out item))
            {
                // The "{0:0.0}" format rounds to one decimal place, so 12.345 becomes "12.3".
                item.SubItems[1].Text = string.Format(MsgPerSecFormat, moduleMsgPerSec);
            }
            else
            {
                item = new ListViewItem(moduleName);
                item.SubItems.Add(string.Format(MsgPerSecFormat, moduleMsgPerSec));
                this.moduleList.Add(moduleName, item);
                // After the add, the key's index in the sorted list is where the row goes, which
                // keeps listViewDiagnostics in the same name order as moduleList.
                int insertIdx = this.moduleList.IndexOfKey(moduleName);
                listViewDiagnostics.Items.Insert(insertIdx, item);
            }
        }

        private void UpdateBusStatus()
        {
            switch (busStatus)
            {
                case BusStatus.Off:
                    timerFlash.Enabled = false;
                    pictureBoxBusStatus.Image = global::Dorvodor.Prolink.Shell.Properties.Resources.IndicatorRound_Grey_On;
                    labelBusStatus.Text = "Test not started";
                    break;
                case BusStatus.Checking:
                    // A timer that is already running is left as it is; the image comes only from
                    // timerFlash_Tick, so the previous image stays until the first tick, 500 ms
                    // later.
                    if (false == timerFlash.Enabled)
                    {
                        timerFlash.Enabled = true;
                    }
                    labelBusStatus.Text = "Checking...";
                    break;
                case BusStatus.Idle:
                    // Each steady state stops the flashing and sets a fixed image.
                    timerFlash.Enabled = false;
                    pictureBoxBusStatus.Image = global::Dorvodor.Prolink.Shell.Properties.Resources.IndicatorRound_Yellow_On;
                    labelBusStatus.Text = "Bus idle";
                    break;
                case BusStatus.Active:
                    timerFlash.Enabled = false;
                    pictureBoxBusStatus.Image = global::Dorvodor.Prolink.Shell.Properties.Resources.IndicatorRound_Green_On;
                    labelBusStatus.Text = "Bus active";
                    break;
                case BusStatus.Stopped:
                    timerFlash.Enabled = false;
                    pictureBoxBusStatus.Image = global::Dorvodor.Prolink.Shell.Properties.Resources.IndicatorRound_Red_On;
                    labelBusStatus.Text = "Test stopped";
                    break;
                // Any other value leaves the indicator unchanged.
                default:
                    break;

            }
        }

        /// <summary>
        /// Update state of the view.
        /// </summary>
        private void UpdateView()
        {
            if (connected)
            {
                buttonToggle.Text = "Stop";
                labelConnectionSpeed.Text = this.connectionSpeed;
                prolinkComboBoxProtocols.Enabled = false;
                // Connecting is the only place the error lock is released and both lists and the
                // module map are emptied.
                lockMessages = false;

                listViewMessages.Items.Clear();
                listViewDiagnostics.Items.Clear();
                moduleList.Clear();
            }
            else
            {
                buttonToggle.Text = "Start";
                labelConnectionSpeed.Text = string.Empty; ;
                prolinkComboBoxProtocols.Enabled = true;
            }
            // Stretches the single message column to fill the list, two pixels narrower than the
            // control.
            columnHeaderMessages.Width = listViewMessages.Width - 2;

        }

        #endregion

        #region Event Handlers

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        private void buttonToggle_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled until the Connected setter enables them again.
            buttonBack.Enabled = false;
            buttonToggle.Enabled = false;
            // The current connection decides the event: when connected (button shows Stop)
            // CloseConnection fires, otherwise OpenConnection.
            if (Connected)
            {// disconnect
                if (CloseConnection != null)
                {
                    this.CloseConnection(this, EventArgs.Empty);
                }
            }
            else
            {// connect
                if (OpenConnection != null)
                {
                    this.OpenConnection(this, EventArgs.Empty);
                }
            }
        }

        private void timerFlash_Tick(object sender, EventArgs e)
        {
            // Alternates between yellow and grey on each 500 ms tick while the status is Checking.
            if (flashBusStatus)
            {
                this.pictureBoxBusStatus.Image = global::Dorvodor.Prolink.Shell.Properties.Resources.IndicatorRound_Yellow_On;
                flashBusStatus = false;
            }
            else
            {
                this.pictureBoxBusStatus.Image = global::Dorvodor.Prolink.Shell.Properties.Resources.IndicatorRound_Grey_On;
                flashBusStatus = true;
            }
        }

        private void timerUpdateMessages_Tick(object sender, EventArgs e)
        {
            try
            {
                if (MessageTimerEvent != null)
                {
                    // Passes the timer on as the sender; DoEvents then lets pending UI messages
                    // run between polls.
                    this.MessageTimerEvent(sender, e);
                    Application.DoEvents();
                }
            }
            catch (Exception exception)
            {
                // Any exception from the handler becomes an error row, which also freezes the
                // message list.
                ShowRp1210Error(String.Format("Error reading bus messages: {0}", exception.Message));
            }
        }

        private void prolinkComboBoxProtocols_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Ignores commits with no selection; the event carries the Text of the selected item,
            // cast to TouchListItem.
            if (prolinkComboBoxProtocols.SelectedIndex >= 0 )
            {
                if (ProtocolChanged != null)
                {
                    ProtocolChanged(this,
                        new GenericEventArgs<String>(((Dorvodor.IQ.TouchControls.TouchListItem)prolinkComboBoxProtocols.SelectedItem).Text));
                }
            }
           
        }
        #endregion
    }

}
