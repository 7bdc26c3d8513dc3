/*
 * Two enums: the visual state of a key (normal, pressed, toggled) and the available keyboard
 * locales.
 */
namespace Dorvodor.Prolink.Controls
{
    public enum KeyState
    {
        Normal,
        Pressed,
        Toggled
    }
    public enum KeyboardLocale
    {
        None,
        English_UnitedStates,
        French,
        Spanish_InternationalSort
    }
}
