namespace Dorvodor.IQ.Snapshot
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Reads a snapshot file written by <see cref="SnapshotWriter"/>: header, modules, categories,
    /// parameter details and the timestamped records of the [DATA] section, each list in file order.
    /// </summary>
    public class SnapshotReader
    {
        /// <summary>
        /// Lookup by module id for categories, parameter details and records. A line that refers to
        /// a module must come after that module's [MODULES] line, or the lookup throws and Load
        /// reports the file as damaged.
        /// </summary>
        private Dictionary<int, SnapshotModule> modulesById = new Dictionary<int, SnapshotModule>();

        public SnapshotReader()
        {
            this.Modules = new List<SnapshotModule>();
            this.ParameterDetails = new List<SnapshotParameterDetail>();
            this.Parameters = new List<SnapshotParameter>();
            this.Faults = new List<SnapshotFault>();
            this.Bookmarks = new List<SnapshotBookmark>();
        }

        public SnapshotHeader Header { get; private set; }

        public List<SnapshotModule> Modules { get; private set; }

        public List<SnapshotParameterDetail> ParameterDetails { get; private set; }

        public List<SnapshotParameter> Parameters { get; private set; }

        public List<SnapshotFault> Faults { get; private set; }

        public List<SnapshotBookmark> Bookmarks { get; private set; }

        /// <summary>
        /// Gets the path of the loaded file; empty until a file is loaded.
        /// </summary>
        public string RecordingName { get; private set; }

        /// <summary>
        /// Gets the time in milliseconds from the first record to the last.
        /// </summary>
        public int RecordingLength { get; private set; }

        /// <summary>
        /// Loads the snapshot file, replacing anything loaded before.
        /// </summary>
        /// <exception cref="SnapshotException">The file is not a snapshot file of this version.</exception>
        public void Load(string path)
        {
            // The file is read before any state is cleared. A missing or unreadable file therefore
            // throws here and leaves the previous load untouched.
            string[] lines = File.ReadAllLines(path);

            this.modulesById.Clear();
            this.Header = null;
            this.Modules.Clear();
            this.ParameterDetails.Clear();
            this.Parameters.Clear();
            this.Faults.Clear();
            this.Bookmarks.Clear();
            this.RecordingName = null;
            this.RecordingLength = 0;

            // The first line must be exactly "[HEADER]". A leading blank line is rejected here,
            // even though blank lines are skipped everywhere after it.
            if (lines.Length == 0 || lines[0] != "[HEADER]")
            {
                throw new SnapshotException("The file is not a snapshot recording.");
            }

            // Any parse error (missing field, unknown id, bad number, duplicate module) surfaces
            // as SnapshotException. The lists keep whatever was read before the failure, and
            // RecordingLength stays 0.
            try
            {
                this.ReadLines(lines);
            }
            catch (SnapshotException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SnapshotException("The snapshot recording is damaged.", ex);
            }

            // The span covers bookmarks, faults and parameters together. With records at 1000,
            // 1500 and 4200 the length is 3200. With no records, first stays above last and the
            // length is 0.
            int first = int.MaxValue;
            int last = int.MinValue;
            foreach (ISnapshotData data in this.AllData())
            {
                first = Math.Min(first, data.Timestamp);
                last = Math.Max(last, data.Timestamp);
            }

            this.RecordingLength = first <= last ? last - first : 0;
            this.RecordingName = path;
        }

        private IEnumerable<ISnapshotData> AllData()
        {
            foreach (SnapshotBookmark bookmark in this.Bookmarks)
            {
                yield return bookmark;
            }

            foreach (SnapshotFault fault in this.Faults)
            {
                yield return fault;
            }

            foreach (SnapshotParameter parameter in this.Parameters)
            {
                yield return parameter;
            }
        }

        private void ReadLines(string[] lines)
        {
            // Stays null until the first bracketed line. Data under an unknown section throws at
            // its first data line; an unknown section with no data lines is accepted.
            string section = null;
            Dictionary<string, string> header = new Dictionary<string, string>();

            foreach (string line in lines)
            {
                if (line.Length == 0)
                {
                    continue;
                }

                // Any line that both starts with "[" and ends with "]" switches section. A data
                // line shaped like that would be taken as a section name.
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    section = line;
                    continue;
                }

                // Fields are separated by '§', so no value can contain that character.
                string[] fields = line.Split('§');

                switch (section)
                {
                    case "[HEADER]":
                        // A repeated key keeps its last value. A header line without '§' throws
                        // IndexOutOfRangeException, which Load reports as damaged.
                        header[fields[0]] = fields[1];
                        break;
                    case "[MODULES]":
                        this.ReadModule(fields);
                        break;
                    case "[CATEGORIES]":
                        // Categories must follow their module. A repeated category id replaces the
                        // earlier category.
                        SnapshotModule categoryModule = this.modulesById[Int(fields[0])];
                        SnapshotCategory category = new SnapshotCategory(categoryModule, Int(fields[1]), fields[2]);
                        categoryModule.Categories[category.Id] = category;
                        break;
                    case "[PARAMETERS]":
                        this.ReadParameterDetail(fields);
                        break;
                    case "[DATA]":
                        this.ReadRecord(fields);
                        break;
                    default:
                        throw new SnapshotException("The snapshot recording is damaged.");
                }
            }

            // With no header lines the version is never checked and Header stays null. With some
            // header lines but no "Version", "SessionName" or "VIN", the missing key makes Load
            // report damage.
            if (header.Count > 0)
            {
                // The version is checked only after every section has parsed. A file of another
                // version whose body fails to parse is reported as damaged, not as unsupported.
                if (Int(header["Version"]) != SnapshotWriter.Version)
                {
                    throw new SnapshotException("The snapshot recording version is not supported.");
                }

                this.Header = new SnapshotHeader(header["SessionName"], header["VIN"]);
            }
        }

        private void ReadModule(string[] fields)
        {
            SnapshotModule module = new SnapshotModule(Int(fields[0]), Int(fields[1]), Int(fields[2]), fields[3], fields[4], fields[5], fields[6]);
            // A repeated module id makes Add throw, so module ids must be unique within a file.
            this.modulesById.Add(module.Id, module);
            this.Modules.Add(module);
        }

        /// <summary>
        /// Reads "module§cat,cat§id§description§isEnum" followed by value and description pairs
        /// for an enumeration, or by the English and metric units.
        /// </summary>
        private void ReadParameterDetail(string[] fields)
        {
            SnapshotModule module = this.modulesById[Int(fields[0])];
            SnapshotParameterDetail detail = new SnapshotParameterDetail(module, Int(fields[2]));
            detail.Description = fields[3];

            // Any nonzero flag marks an enumeration. Pairs start at field 5 and a trailing
            // unpaired field is ignored: 10 fields give the pairs (5,6) and (7,8), and field 9 is
            // dropped.
            if (Int(fields[4]) != 0)
            {
                for (int i = 5; i + 1 < fields.Length; i += 2)
                {
                    detail.Enumerations.Add(new SnapshotParameterEnumeration(Int(fields[i]), fields[i + 1]));
                }
            }
            else
            {
                detail.EnglishUnits = fields[5];
                detail.MetricUnits = fields[6];
            }

            // Unknown category ids are skipped. An empty list gives a parameter in no category.
            // Categories must be read before the parameters that use them.
            foreach (string categoryId in fields[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                SnapshotCategory category;
                if (module.Categories.TryGetValue(Int(categoryId), out category))
                {
                    detail.Categories.Add(category);
                    category.ParameterDetails[detail.Id] = detail;
                }
            }

            // A repeated detail id replaces the entry in the module dictionary, but
            // ParameterDetails keeps both.
            module.ParameterDetails[detail.Id] = detail;
            this.ParameterDetails.Add(detail);
        }

        private void ReadRecord(string[] fields)
        {
            // Every record starts with a timestamp and a record type; the remaining fields depend
            // on the type.
            int timestamp = Int(fields[0]);

            switch ((SnapshotRecordType)Int(fields[1]))
            {
                case SnapshotRecordType.Bookmark:
                    this.Bookmarks.Add(new SnapshotBookmark(timestamp, fields[2]));
                    break;

                case SnapshotRecordType.Fault:
                    // The fault's module and its associated parameter details must already be
                    // read. The count is in field 14 and ids follow from field 15, so a count of 2
                    // reads fields 15 and 16.
                    SnapshotModule module = this.modulesById[Int(fields[2])];
                    SnapshotFault fault = new SnapshotFault(timestamp, fields[5]) {
                        Module = module,
                        IdType = fields[3],
                        Id = fields[4],
                        FlashCodeType = fields[6],
                        FlashCode = fields[7],
                        Fmi = fields[8],
                        FmiDescription = fields[9],
                        Occurrences = fields[10],
                        IsActive = Int(fields[11]) != 0,
                        Status = fields[12],
                        IsEvent = Int(fields[13]) != 0
                    };

                    int count = Int(fields[14]);
                    for (int i = 0; i < count; i++)
                    {
                        fault.AssociatedParameters.Add(module.ParameterDetails[Int(fields[15 + i])]);
                    }

                    module.Faults.Add(fault);
                    this.Faults.Add(fault);
                    break;

                case SnapshotRecordType.EnumParameter:
                    SnapshotParameterDetail enumDetail = this.GetDetail(fields);
                    SnapshotParameter enumParameter = new SnapshotParameter(enumDetail, timestamp);
                    // A value that matches no enumeration leaves EnglishValue and MetricValue as
                    // the constructor set them.
                    int value = Int(fields[4]);
                    foreach (SnapshotParameterEnumeration enumeration in enumDetail.Enumerations)
                    {
                        if (enumeration.Value == value)
                        {
                            enumParameter.EnglishValue = enumeration.Description;
                            enumParameter.MetricValue = enumeration.Description;
                            break;
                        }
                    }

                    this.AddParameter(enumParameter);
                    break;

                case SnapshotRecordType.ContinuousParameter:
                    SnapshotParameter parameter = new SnapshotParameter(this.GetDetail(fields), timestamp) {
                        EnglishValue = fields[4],
                        MetricValue = fields[5]
                    };
                    this.AddParameter(parameter);
                    break;

                default:
                    throw new SnapshotException("The snapshot recording is damaged.");
            }
        }

        private SnapshotParameterDetail GetDetail(string[] fields)
        {
            // Field 2 holds the module id and field 3 the parameter id, for both enumeration and
            // continuous records.
            return this.modulesById[Int(fields[2])].ParameterDetails[Int(fields[3])];
        }

        private void AddParameter(SnapshotParameter parameter)
        {
            parameter.ParameterDetail.Parameters.Add(parameter);
            this.Parameters.Add(parameter);
        }

        /// <summary>
        /// Parsing uses the current culture's number format. A value outside the int range throws
        /// OverflowException, which Load reports as damaged.
        /// </summary>
        private static int Int(string text)
        {
            return int.Parse(text, CultureInfo.CurrentCulture);
        }
    }
}
