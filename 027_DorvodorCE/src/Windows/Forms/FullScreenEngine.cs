namespace Dorvodor.CE.Windows.Forms
{
    /// <summary>
    /// Gives the application the whole screen. On the device this hides the shell's task bar and
    /// input panel button; a desktop session has no such shell bar to hide, so there is nothing
    /// to change here and the program's forms size themselves.
    /// </summary>
    public class FullScreenEngine
    {
        public void EnableFullScreen()
        {
        }
    }
}
