/*
 * Declares a void handler signature taking a sender object and UnitTypeChangedEventArgs.
 */
namespace Dorvodor.IQ.Xvds
{
    public delegate void UnitTypeChangedEventHandler(
        object sender,
        UnitTypeChangedEventArgs e);
}
