namespace Dorvodor.CE.Threading
{
    public enum EventResetMode
    {
        AutoReset,
        ManualReset,
    }

    /// <summary>
    /// A named event that other threads and processes can wait on by name.
    /// </summary>
    public class EventWaitHandle : System.Threading.EventWaitHandle
    {
        public EventWaitHandle(bool initialState, EventResetMode mode, string name)
            : base(initialState, mode == EventResetMode.ManualReset ? System.Threading.EventResetMode.ManualReset : System.Threading.EventResetMode.AutoReset, name)
        {
        }
    }
}
