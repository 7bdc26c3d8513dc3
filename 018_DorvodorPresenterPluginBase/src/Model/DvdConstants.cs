namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Message codes of the procedural (DVD) tests. They share their numbers with the test commands
    /// and the extended test commands of the same meaning; MSG_SUCCESS and DVD_SUCCESS_RESPONSE
    /// form the plain acknowledgement.
    /// </summary>
    public static class DvdConstants
    {
        public const short MSG_SUCCESS = 0;
        public const string DVD_SUCCESS_RESPONSE = "0";

        public const short CMD_RESPONSE = (short)ExtendedTestCommands.LabelSet;
        public const short LOCK_START_TEST = (short)ExtendedTestCommands.EnableStartButton;
        public const short LOCK_QUIT_TEST = (short)ExtendedTestCommands.EnableQuitButton;
        public const short START_TIMER = (short)ExtendedTestCommands.StartTimer;
        public const short INITIALIZE_DVD = 201;
        public const short SEND_DATA = 202;
        public const short DISPLAY_MSG_BOX = 203;
        public const short UPDATE_DVD_SUCCESS = 206;
        public const short REQUEST_INPUT = 213;
        public const short UPDATE_DVD_FAILED = 217;
    }
}
