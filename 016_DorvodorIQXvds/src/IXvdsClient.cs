/*
 * Contract for a client that reports changes as events: connection, datapoints, faults, messages,
 * power and units. It also exposes its modules, power state and log settings, creates modules and
 * playback or recording sessions, and keeps string values by key. It is IDisposable, so dispose of
 * it when finished.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    public interface IXvdsClient : IDisposable
    {
        event ConnectionStatusReceivedEventHandler ConnectionStatusReceived;
        event DataInputMessageReceivedEventHandler DataInputMessageReceived;
        event DatapointReceivedEventHandler DatapointReceived;
        event FaultCodeReceivedEventHandler FaultCodeReceived;
        event FaultInformationReceivedEventHandler FaultInformationReceived;
        event GaugeMessageReceivedEventHandler GaugeMessageReceived;
        event GeneralMessageReceivedEventHandler GeneralMessageReceived;
        event GenericDataInputMessageReceivedEventHandler GenericDataInputMessageReceived;
        event GenericMessageReceivedEventHandler GenericMessageReceived;
        event PowerNotificationReceivedEventHandler PowerNotificationReceived;
        event UnitTypeChangedEventHandler UnitTypeChanged;

        string Language { get; set; }
        LogSettings LogSettings { get; }
        Module[] Modules { get; }
        PowerState PowerState { get; }

        /// <summary>
        /// A module can be made from an AutoIdItem or, in the overload below, from a module id and
        /// ECU id pair.
        /// </summary>
        Module CreateModule(AutoIdItem autoIdItem);
        Module CreateModule(int moduleId, int ecuId);
        XvdsPlaybackSession CreatePlaybackSession();
        XvdsRecordingSession CreateRecordingSession();
        /// <summary>
        /// Values are strings stored by string key and written with SetDictionaryValue.
        /// </summary>
        string GetDictionaryValue(string key);
        void SetDictionaryValue(string key, string value);
        void StartVehicleApplicationQueryThreads();
        void SubscribeFaultCodeGroups();
        void UnsubscribeFaultCodeGroups();
    }
}
