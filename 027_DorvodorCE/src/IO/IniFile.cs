using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dorvodor.CE.IO
{
    /// <summary>
    /// An ini file: [section] lines followed by key=value lines; lines starting with ';' are comments.
    /// Names are matched without regard to case. Setting a value writes the file at once.
    /// </summary>
    public class IniFile
    {
        private readonly string path;
        /// <summary>
        /// Names match without regard to case; order keeps sections in first-seen order, and Save
        /// writes them in that order.
        /// </summary>
        private readonly Dictionary<string, Section> sections = new Dictionary<string, Section>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Section> order = new List<Section>();

        private IniFile(string path)
        {
            this.path = path;
        }

        public static IniFile FromFile(string path)
        {
            IniFile ini = new IniFile(path);
            Section section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                // Lines are trimmed first, so indented comments and headers are still recognised.
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // The indexer adds a section it has not seen; a repeated header reopens the
                    // same section, so its keys merge and later values win.
                    section = ini[line.Substring(1, line.Length - 2).Trim()];
                    continue;
                }
                int equals = line.IndexOf('=');
                // Lines before any header are dropped, as are lines with no '=' or starting with
                // '='. None of them are written back.
                if (section != null && equals > 0)
                {
                    // A key repeated within a section keeps its last value.
                    section.values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            return ini;
        }

        /// <summary>
        /// A section missing from the file is added empty; its values read as null.
        /// </summary>
        public Section this[string name]
        {
            // Reading a missing section adds it, but Save skips sections with no values, so a
            // lookup alone writes nothing.
            get
            {
                Section section;
                if (!sections.TryGetValue(name, out section))
                {
                    section = new Section(this, name);
                    sections.Add(name, section);
                    order.Add(section);
                }
                return section;
            }
        }

        /// <summary>
        /// Rewrites the whole file from memory; comments and blank lines read by FromFile are not
        /// kept.
        /// </summary>
        private void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (Section section in order)
            {
                if (section.values.Count == 0)
                {
                    continue;
                }
                text.AppendFormat("[{0}]\r\n", section.Name);
                foreach (KeyValuePair<string, string> value in section.values)
                {
                    text.AppendFormat("{0}={1}\r\n", value.Key, value.Value);
                }
                text.Append("\r\n");
            }
            File.WriteAllText(path, text.ToString());
        }

        public class Section
        {
            private readonly IniFile file;
            internal readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            internal Section(IniFile file, string name)
            {
                this.file = file;
                Name = name;
            }

            public string Name { get; private set; }

            public string this[string key]
            {
                get
                {
                    string value;
                    return values.TryGetValue(key, out value) ? value : null;
                }
                set
                {
                    // Every set rewrites the file, so setting three keys writes it three times. A
                    // null value is written as "key=" and reads back as an empty string after
                    // reloading.
                    values[key] = value;
                    file.Save();
                }
            }
        }
    }
}
