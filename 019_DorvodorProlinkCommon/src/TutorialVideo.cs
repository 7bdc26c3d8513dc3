namespace Dorvodor.Prolink.Common
{
    using System;

    /// <summary>
    /// A tutorial video offered by the server; LocalPath is null until it has been downloaded.
    /// </summary>
    public class TutorialVideo
    {
        public string Description { get; set; }

        public DateTime ModifiedDate { get; set; }

        public string Url { get; set; }

        public string LocalPath { get; set; }
    }
}
