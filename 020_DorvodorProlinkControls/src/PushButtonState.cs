/*
 * Drawing states of a push button, numbered zero to three.
 */
namespace Dorvodor.Prolink.Controls
{
    public enum PushButtonState
    {
        // Fields
        Normal = 0,
        Pressed = 1,
        Disabled = 2,
        Default = 3
    }
}
