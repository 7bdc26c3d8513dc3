namespace Dorvodor.CE.ComponentModel
{
    /// <summary>
    /// Percentage and user state pass to the base class unchanged.
    /// </summary>
    public class ProgressChangedEventArgs : System.ComponentModel.ProgressChangedEventArgs
    {
        public ProgressChangedEventArgs(int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
        }
    }
}
