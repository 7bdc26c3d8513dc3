/*
 * Drives a bus diagnostics screen that reads raw J1939, J1708 or CAN messages through an RP1210
 * reader and shows them with per-module timings and a bus status. The RP1210 interface is loaded
 * when the view is activated and unloaded when it is deactivated. Connecting and disconnecting run
 * on thread pool threads and report back through RootWorkItem.Invoke. Once connected, a dedicated
 * background thread loops on reader.ReadMessage and pushes messages into a queue, while each view
 * timer tick drains that queue into a reused message list, refreshes module timings and feeds the
 * bus status tracker. Protocol changes are ignored while connected.
 */
using System;
using System.Text;
using System.Threading;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using System.Collections.Generic;
using Dorvodor.IQ.Platform.Services;


namespace Dorvodor.Prolink.Main.Presenters
{
    public class BusDiagnosticsPresenter
    {
        /// <summary>
        /// Maximum size of a single J1939 or J1708 message. The extended address message is the
        /// biggest we would ever find on the bus.
        /// </summary>
        private const short MessageBufferSize = 32;

        /// <summary>
        /// This is only the initial capacity of the module list; the sorted list grows past it if
        /// more entries appear.
        /// </summary>
        private const int ModuleListCapacity = 20;


        private BusMessageReader reader;
        private BusMessageQueue queue;
        private Thread busMessageThread;

        /// <summary>
        /// Names offered to the view. The selected name comes back through ProtocolChanged and is
        /// passed to SetProtocol unchanged.
        /// </summary>
        private readonly string[] protocols = { "J1939 - Ch1", "J1939 - Ch2", "J1708", "CAN" }; 

        /// <summary>
        /// Allocated once with FetchMessageListSize buffers and refilled on every timer tick. It is
        /// handed to the view together with the count returned by FetchMessageList.
        /// </summary>
        private List<List<byte>> messageList;

        /// <summary>
        /// Kept sorted by its string key. MessageTiming fills it and the view displays it.
        /// </summary>
        private SortedList<string, double> moduleList;

        private MessageTiming messageTiming;
        /// <summary>
        /// Counts timer ticks since the last connect, so that module timings are refreshed only
        /// every messageUpdateInterval ticks.
        /// </summary>
        private int messageUpdateCount;
        /// <summary>
        /// The number of ticks between module list refreshes, set per protocol; zero turns the
        /// refresh off.
        /// </summary>
        private int messageUpdateInterval;

        private BusStatusTracker busStatusTracker;


        public BusDiagnosticsPresenter(IBusDiagnosticsView view)
        {
            IBusDiagnosticsView = view;
            ((ISmartPart)IBusDiagnosticsView).Activated += IBusDiagnosticsView_Activated;
            ((ISmartPart)IBusDiagnosticsView).Deactivated += IBusDiagnosticsView_Deactivated;
            IBusDiagnosticsView.Disposed += IBusDiagnosticsView_Disposed;
            IBusDiagnosticsView.NavigateBack += IBusDiagnosticsView_NavigateBack;
            IBusDiagnosticsView.ProtocolChanged += IBusDiagnosticsView_ProtocolChanged;
            IBusDiagnosticsView.OpenConnection += IBusDiagnosticsView_OpenConnection;
            IBusDiagnosticsView.CloseConnection += IBusDiagnosticsView_CloseConnection;
            IBusDiagnosticsView.MessageTimerEvent += IBusDiagnosticsView_MessageTimerEvent;

            // declare one list of messages for the entire class
            messageList = new List<List<byte>>(IBusDiagnosticsView.FetchMessageListSize);
            for (int i = 0; i < IBusDiagnosticsView.FetchMessageListSize; i++)
            {
                messageList.Add(new List<byte>(MessageBufferSize));
            }

            // create a BusMessageReader, but do not load the RP1210 interface until the
            // user opens this form
            reader = new BusMessageReader(MessageBufferSize);
            moduleList = new SortedList<string, double>(ModuleListCapacity);

            messageTiming = new MessageTiming(10, 5);

            // The queue uses the same buffer size and message count as messageList and shares
            // messageTiming with this presenter.
            queue = new BusMessageQueue(MessageBufferSize, IBusDiagnosticsView.FetchMessageListSize, messageTiming);

            // The tracker reports status changes through OnUpdateBusStatus, which writes them to
            // the view.
            busStatusTracker = new BusStatusTracker(OnUpdateBusStatus);
        }


        public IBusDiagnosticsView IBusDiagnosticsView { get; private set; }


        public bool IsConnected
        {
            get { return reader.IsConnected; }
        }


        void OnUpdateBusStatus(BusStatus busStatus)
        {
            IBusDiagnosticsView.BusStatus = busStatus;
        }


        /// <summary>
        /// Set protocol parameters and pass protocol to BusMessageReader.
        /// Do not change protocol if connected.
        /// </summary>
        public void SetProtocol(string protocolName)
        {
            // The update interval, the message timing and the reader protocol change together and
            // only while disconnected. A call made while connected does nothing.
            if (!IsConnected)
            {
                SetProtocolParameters(protocolName);
                messageTiming.SetProtocolParameters(protocolName);
                reader.Protocol = protocolName;
            }
        }


        void SetProtocolParameters(string protocolName)
        {
            // For example, J1939 refreshes module timings every 10 timer ticks and J1708 every 40.
            // The plain "CAN" entry in the protocol list matches neither CAN case and falls to the
            // default, like any unknown name, so it gives 0 and no module refresh.
            switch (protocolName)
            {
                case "J1939 - Ch1":
                case "J1939 - Ch2":
                    messageUpdateInterval = 10;
                    break;

                case "J1708":
                    messageUpdateInterval = 40;
                    break;

                case "CAN - Ch1":
                case "CAN - Ch2":
                    messageUpdateInterval = 0;
                    break;

                default:
                    messageUpdateInterval = 0;
                    break;
            }
        }


        public void BeginConnect()
        {
            try
            {
                if (IsConnected)
                {
                    return;
                }
                busStatusTracker.Start();

                // Counters, queue, module list and timings are reset so that a new session starts
                // without data from the previous one.
                messageUpdateCount = 0;
                queue.Clear();
                moduleList.Clear();
                messageTiming.Clear();

                // The reader thread is only created here. ConnectThread starts it after
                // reader.Connect returns, so it is not started if Connect throws.
                busMessageThread = new Thread(BusMessageThread)
                {
                    Name = "BusMessageThread",
                    IsBackground = true,
                    Priority = ThreadPriority.AboveNormal
                };

                // Connecting runs on a pool thread, and the result comes back through
                // ConnectComplete.
                ThreadPool.QueueUserWorkItem(ConnectThread);
            }
            catch
            {
                // A failure during setup queues a disconnect before the exception is rethrown to
                // the caller.
                BeginDisconnect();
                throw;
            }
        }


        void ConnectThread(object o)
        {
            Exception exception = null;

            try
            {
                reader.Connect();
                busMessageThread.Start();
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            // Runs whether or not Connect threw; a null exception means success.
            RootWorkItem.Invoke((Action)(() => ConnectComplete(exception)));
        }


        void ConnectComplete(Exception ex)
        {
            if (ex == null)
            {
                IBusDiagnosticsView.Connected = true;
                IBusDiagnosticsView.ConnectionSpeed = reader.ConnectionSpeed;
            }
            else
            {
                // On failure the error is shown and a disconnect is queued, which marks the view
                // disconnected and resets the status tracker.
                string errorMessage = GetExceptionMessage(ex);
                IBusDiagnosticsView.ShowRp1210Error(errorMessage);

                BeginDisconnect();
            }
        }


        public void BeginDisconnect()
        {
            ThreadPool.QueueUserWorkItem(DisconnectThread);
        }


        void DisconnectThread(object o)
        {
            Exception exception = null;

            try
            {
                reader.Disconnect();
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            RootWorkItem.Invoke((Action)(() => DisconnectComplete(exception)));
        }


        void DisconnectComplete(Exception ex)
        {
            // The view is marked disconnected and the tracker is reset even when Disconnect threw.
            IBusDiagnosticsView.Connected = false;
            busStatusTracker.Reset();
            if (ex != null)
            {
                string errorMessage = GetExceptionMessage(ex);
                IBusDiagnosticsView.ShowRp1210Error(errorMessage);
            }
        }


        void BusMessageThread()
        {
            string message = null;
            short messageCount = 0;
            short fetchMessageCount = 0;

            try
            {
                byte[] rxMessage = new byte[MessageBufferSize];

                // Loops until the reader reports that it is disconnected, which happens after a
                // queued DisconnectThread has run. rxMessage is reused for every read.
                while (IsConnected)
                {
                    messageCount = reader.ReadMessage(out fetchMessageCount, rxMessage);

                    // confirm that we have not been recently disconnected
                    if (!IsConnected)
                    {
                        break;
                    }

                    // A positive fetchMessageCount means rxMessage holds a message, which is
                    // handed to the queue with that count.
                    if (fetchMessageCount > 0)
                    {
                        // Add message to queue
                        queue.AddMessage(rxMessage, fetchMessageCount);
                    }
                    else
                    {
                        // When nothing was fetched, a return value above 127 is treated as an
                        // RP1210 error code: it becomes a message and a disconnect is queued. The
                        // loop keeps reading until IsConnected turns false, and smaller return
                        // values simply lead to another read.
                        if (messageCount > 127)
                        {
                            RP1210Exception ex = new RP1210Exception(messageCount);

                            message = GetExceptionMessage(ex);

                            BeginDisconnect();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the reader thread. The message is reported on the UI thread,
                // and a disconnect is started so the view no longer shows connected.
                message = GetExceptionMessage(ex);
                if (string.IsNullOrEmpty(message))
                {
                    message = ex.Message;
                }

                BeginDisconnect();
            }

            // Reached on every exit from the loop. An empty message means a normal stop, and
            // BusMessageComplete then shows nothing.
            RootWorkItem.Invoke((Action)(() => BusMessageComplete(message)));
        }


        void BusMessageComplete(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                IBusDiagnosticsView.ShowRp1210Error(message);
            }
        }


        void UpdateModuleMessageTimings()
        {
            // Update Modules only if display update is not zero or Can1/Can2
            if (messageUpdateInterval != 0)
            {
                // Because of the post-increment the first tick refreshes. With an interval of 10,
                // ticks 0, 10, 20 and so on update the module list, and the nine ticks in between
                // do not.
                if (messageUpdateCount++ % messageUpdateInterval == 0)
                {
                    messageTiming.UpdateModuleList(moduleList);
                    IBusDiagnosticsView.UpdateModuleList(moduleList);
                }
            }
        }


        /// <summary>
        /// Passes the number of messages fetched on this tick to the tracker, which reports status
        /// through OnUpdateBusStatus.
        /// </summary>
        void UpdateBusStatus(int messageCount)
        {
            busStatusTracker.TestBusStatus(messageCount);
        }


        /// <summary>
        /// Returns text only for RP1210 exceptions, with a prefix for client connect failures. Null
        /// or any other exception gives an empty string, which BusMessageThread replaces with
        /// ex.Message.
        /// </summary>
        string GetExceptionMessage(Exception e)
        {
            StringBuilder sb = new StringBuilder();

            if (e != null)
            {
                RP1210Exception rpEx = e as RP1210Exception;
                if (rpEx != null)
                {
                    if (rpEx is RP1210ClientConnectException)
                    {
                        sb.Append("Connection error: ");
                    }

                    sb.Append(GetRP1210ExceptionMessage(rpEx));
                }
            }

            return sb.ToString();
        }


        string GetRP1210ExceptionMessage(RP1210Exception rpEx)
        {
            // The raw error code is mapped to a short user message by kind, and any code not
            // listed falls back to a generic RP1210 error.
            RP1210ErrorCode rpError = (RP1210ErrorCode)rpEx.ErrorCode;

            switch (rpError)
            {
                case RP1210ErrorCode.ERR_DLL_NOT_INITIALIZED:
                    return "DLL not initialized.";

                case RP1210ErrorCode.ERR_HARDWARE_NOT_RESPONDING:
                case RP1210ErrorCode.ERR_COMMAND_NOT_SUPPORTED:
                case RP1210ErrorCode.ERR_INVALID_FUNCTION_IN_API_COMMAND_STRING:
                case RP1210ErrorCode.ERR_INVALID_RESPONSE_FROM_HARDWARE:
                case RP1210ErrorCode.ERR_DEVICE_IN_USE:
                case RP1210ErrorCode.ERR_HARDWARE_STATUS_UNKNOWN:
                    return "Client not connected.";

                case RP1210ErrorCode.ERR_ADDRESS_CLAIM_FAILED:
                case RP1210ErrorCode.ERR_CANNOT_REGISTER_PGN:
                case RP1210ErrorCode.ERR_RTS_SENT_NO_CTS:
                case RP1210ErrorCode.ERR_UNKNOWN_J1939_COMMAND:
                    return "Device not responding.";

                case RP1210ErrorCode.ERR_READ_OVERFLOW:
                case RP1210ErrorCode.ERR_NET_LAYER_RX_OVERFLOW:
                case RP1210ErrorCode.ERR_DATALINK_TX_FAIL:
                case RP1210ErrorCode.ERR_DATALINK_RX_OVERFLOW:
                case RP1210ErrorCode.ERR_DATALINK_DRIVER_ERROR:
                    return "Queue full or corrupt.";

                case RP1210ErrorCode.ERR_ADAPTER_NOT_RESPONDING:
                    return "Adapter not responding.";

                default:
                    return "RP1210 error.";
            }
        }


        void IBusDiagnosticsView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The RP1210 interface is loaded here rather than in the constructor, so it is held
            // only while the view is shown, and the view always starts disconnected.
            moduleList.Clear();
            reader.LoadRP1210Interface();
            IBusDiagnosticsView.Connected = false;
            IBusDiagnosticsView.ShowProtocols(protocols);
        }


        void IBusDiagnosticsView_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Disconnect runs synchronously here, unlike BeginDisconnect, so the reader is closed
            // before the interface is unloaded.
            reader.Disconnect();

            reader.UnloadRP1210Interface();
        }


        void IBusDiagnosticsView_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }


        void IBusDiagnosticsView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }


        void IBusDiagnosticsView_CloseConnection(object sender, EventArgs e)
        {
            if (IsConnected)
            {
                BeginDisconnect();
            }
        }


        void IBusDiagnosticsView_MessageTimerEvent(object sender, EventArgs e)
        {
            int messageListCount;
            // Drains queued messages into the reused messageList. The returned count is used both
            // by the view and by the bus status check.
            queue.FetchMessageList(messageList, out messageListCount);

            UpdateModuleMessageTimings();

            IBusDiagnosticsView.AddMessageList(messageList, messageListCount);
            UpdateBusStatus(messageListCount);
        }


        void IBusDiagnosticsView_OpenConnection(object sender, EventArgs e)
        {
            if (!IsConnected)
            {
                BeginConnect();
            }
        }


        void IBusDiagnosticsView_ProtocolChanged(object sender, GenericEventArgs<string> e)
        {
            SetProtocol(e.Value);
        }
    }
}
