/*
 * Names which part of a list item a bounds query covers.
 */
namespace Dorvodor.Prolink.Controls
{
    public enum ItemBoundsPortion
    {
        Entire,
        Icon,
        Label,
        ItemOnly,
        CheckBox,
    }
}
