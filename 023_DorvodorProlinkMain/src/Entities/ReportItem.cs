/*
 * Read-only record of one report file: its path, display name and creation time. All three are set
 * once in the constructor, since the setters are private.
 */
namespace Dorvodor.Prolink.Main.Entities
{
    #region -- Using Directives --

    using System;

    #endregion

    public class ReportItem
    {
        public ReportItem(string path, string name, DateTime creationTime)
        {
            this.Path = path;
            this.Name = name;
            this.CreationTime = creationTime;
        }

        public string Path { get; private set; }
        public string Name { get; private set;}
        public DateTime CreationTime { get; private set; }
    }
}
