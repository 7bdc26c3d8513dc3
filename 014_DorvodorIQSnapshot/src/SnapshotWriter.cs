/*
 * Writes a snapshot as a text file of '§'-separated lines through one StreamWriter opened on the
 * given path. Section methods emit a bracketed tag line ([HEADER], [MODULES], [CATEGORIES],
 * [PARAMETERS], [DATA]) followed by their rows, and the caller decides their order. The three
 * record methods, WriteBookmark, WriteFault and WriteParameter, share previousRecordedTimestamp.
 * Together they reject any record older than the last one written by any of them, so data lines
 * stay in non-decreasing time order. Disposing the instance disposes the writer and closes the
 * file.
 */
namespace Dorvodor.IQ.Snapshot
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Defines a snapshot writing instance.
    /// </summary>
    internal class SnapshotWriter : IDisposable
    {
        /// <summary>
        /// Defines the snapshot file version.
        /// </summary>
        public const int Version = 1;

        /// <summary>
        /// Written as the enum value of a parameter record when no enumeration description matches
        /// the parameter's English value.
        /// </summary>
        private const int UnknownEnumValue = -1;

        /// <summary>
        /// Owned by this instance and released only in Dispose(bool).
        /// </summary>
        private StreamWriter writer;
        /// <summary>
        /// Starts at zero, so a record with a negative timestamp is rejected even when it is the
        /// first one. After a record at 120, a record at 120 is accepted and one at 119 throws.
        /// </summary>
        private int previousRecordedTimestamp;

        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotWriter"/> class.
        /// </summary>
        /// <param name="path">The file path of the snapshot file.</param>
        public SnapshotWriter(string path)
        {
            // The StreamWriter(string) constructor creates or overwrites the file and uses UTF-8,
            // so each '§' takes two bytes on disk.
            this.writer = new StreamWriter(path);
        }

        /// <summary>
        /// Gets the byte length of the file being written.
        /// </summary>
        public long Length
        {
            // AutoFlush is not set, so text still buffered in the StreamWriter is not yet counted
            // here.
            get { return this.writer.BaseStream.Length; }
        }

        /// <summary>
        /// Writes the snapshot bookmark record to the snapshot file.
        /// </summary>
        /// <param name="bookmark">The bookmark instance.</param>
        public void WriteBookmark(SnapshotBookmark bookmark)
        {
            if (bookmark == null)
            {
                throw new ArgumentNullException("bookmark");
            }

            // Equal timestamps pass; only a strictly smaller one throws, and in that case nothing
            // is written and the stored timestamp is kept.
            if (bookmark.Timestamp < this.previousRecordedTimestamp)
            {
                throw new InvalidOperationException("Timestamp cannot be less than previous recorded timestamp");
            }

            // Bookmark line layout: timestamp, record type number, description.
            string recordString = string.Format(
                "{0}§{1}§{2}",
                bookmark.Timestamp,
                (int)SnapshotRecordType.Bookmark,
                bookmark.Description);

            this.writer.WriteLine(recordString);

            // Updated only after a successful write, so the next record of any kind is compared
            // against this one.
            this.previousRecordedTimestamp = bookmark.Timestamp;
        }

        /// <summary>
        /// Writes the category list of the modules.
        /// </summary>
        /// <param name="modules">The collection of modules.</param>
        public void WriteCategories(IEnumerable<SnapshotModule> modules)
        {
            StringBuilder categoryBuilder = new StringBuilder();
            categoryBuilder.AppendLine("[CATEGORIES]");

            foreach (SnapshotModule module in modules)
            {
                // One line per category, in the form owning module Id, category Id, description.
                // The Id comes from the category's own Module rather than the loop variable.
                foreach (KeyValuePair<int, SnapshotCategory> category in module.Categories)
                {
                    categoryBuilder.AppendFormat(
                        CultureInfo.CurrentCulture,
                        "{0}§{1}§{2}",
                        category.Value.Module.Id,
                        category.Value.Id,
                        category.Value.Description);
                    categoryBuilder.AppendLine();
                }
            }

            // The builder already ends with a line break, so WriteLine leaves a blank line that
            // closes the section.
            this.writer.WriteLine(categoryBuilder.ToString());
        }

        /// <summary>
        /// Writes the snapshot fault record to the snapshot file.
        /// </summary>
        /// <param name="fault">The fault instance.</param>
        public void WriteFault(SnapshotFault fault)
        {
            if (fault == null)
            {
                throw new ArgumentNullException("fault");
            }

            if (fault.Timestamp < this.previousRecordedTimestamp)
            {
                throw new InvalidOperationException("Timestamp cannot be less than previous recorded timestamp");
            }

            // Fault line layout: timestamp, type, module Id, IdType, Id, description, flash code
            // type, flash code, FMI, FMI description, occurrences, active flag, status, event
            // flag, then the associated parameter count and Ids.
            StringBuilder builder = new StringBuilder();
            builder.Append(fault.Timestamp);
            builder.Append('§');                    //// delimiter

            builder.Append((int)SnapshotRecordType.Fault);
            builder.Append('§');

            builder.Append(fault.Module.Id);
            builder.Append('§');

            builder.Append(fault.IdType);
            builder.Append('§');

            builder.Append(fault.Id);
            builder.Append('§');

            builder.Append(fault.Description);
            builder.Append('§');

            builder.Append(fault.FlashCodeType);
            builder.Append('§');

            builder.Append(fault.FlashCode);
            builder.Append('§');

            builder.Append(fault.Fmi);
            builder.Append('§');

            builder.Append(fault.FmiDescription);
            builder.Append('§');

            builder.Append(fault.Occurrences);
            builder.Append('§');

            // Booleans are written as 1 or 0 rather than True or False.
            builder.Append(fault.IsActive ? 1 : 0);
            builder.Append('§');

            builder.Append(fault.Status);
            builder.Append('§');

            builder.Append(fault.IsEvent ? 1 : 0);
            builder.Append('§');

            // The count comes before the Ids so a reader knows how many fields follow. Two
            // parameters with Ids 7 and 9 end the line with "§2§7§9", and an empty list ends it
            // with "§0".
            builder.Append(fault.AssociatedParameters.Count.ToString());
            foreach (SnapshotParameterDetail paramDetail in fault.AssociatedParameters)
            {
                builder.Append('§');
                builder.Append(paramDetail.Id.ToString());
            }

            this.writer.WriteLine(builder.ToString());

            this.previousRecordedTimestamp = fault.Timestamp;
        }

        /// <summary>
        /// Writes the snapshot parameter record to the snapshot file.
        /// </summary>
        /// <param name="parameter">The parameter instance.</param>
        public void WriteParameter(SnapshotParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (parameter.Timestamp < this.previousRecordedTimestamp)
            {
                throw new InvalidOperationException("Timestamp cannot be less than previous recorded timestamp");
            }

            StringBuilder builder = new StringBuilder();
            builder.Append(parameter.Timestamp);
            builder.Append('§');

            // Enum parameters are stored by enumeration value; continuous parameters are stored by
            // their English and metric values.
            if (parameter.ParameterDetail.IsEnum)
            {
                bool isEnumIdentified = false;

                builder.Append((int)SnapshotRecordType.EnumParameter);
                builder.Append('§');

                builder.Append(parameter.ParameterDetail.Module.Id);
                builder.Append('§');

                builder.Append(parameter.ParameterDetail.Id);

                // Matches by ordinal string equality against EnglishValue. Every match appends a
                // value, so duplicate descriptions give several values; two "On" entries with
                // values 1 and 4 write "§1§4".
                foreach (SnapshotParameterEnumeration enumeration in parameter.ParameterDetail.Enumerations)
                {
                    if (enumeration.Description == parameter.EnglishValue)
                    {
                        isEnumIdentified = true;
                        builder.Append('§');
                        builder.Append(enumeration.Value);
                    }
                }

                // With no match the line still gets its final field, holding -1, so it always has
                // at least four fields.
                if (!isEnumIdentified)
                {
                    builder.Append('§');
                    builder.Append(UnknownEnumValue);
                }
            }
            else
            {
                // Continuous line layout: timestamp, type, module Id, parameter Id, English value,
                // metric value.
                builder.Append((int)SnapshotRecordType.ContinuousParameter);
                builder.Append('§');

                builder.Append(parameter.ParameterDetail.Module.Id);
                builder.Append('§');

                builder.Append(parameter.ParameterDetail.Id);
                builder.Append('§');

                builder.Append(parameter.EnglishValue);
                builder.Append('§');

                builder.Append(parameter.MetricValue);
            }

            this.writer.WriteLine(builder.ToString());

            this.previousRecordedTimestamp = parameter.Timestamp;
        }

        /// <summary>
        /// Writes the snapshot header.
        /// </summary>
        /// <remarks>
        /// The header data sits at the start of the file.
        /// It contains information regarding the file version, vin number, and session name.
        /// </remarks>
        /// <param name="header">The snapshot header instance.</param>
        public void WriteHeader(SnapshotHeader header)
        {
            StringBuilder headerBuilder = new StringBuilder();
            headerBuilder.AppendLine("[HEADER]");

            // With a null header only the [HEADER] tag line is written.
            if (header != null)
            {
                headerBuilder.AppendFormat("Version§{0}", Version);
                headerBuilder.AppendLine();

                headerBuilder.AppendFormat("VIN§{0}", header.Vin);
                headerBuilder.AppendLine();

                // No line break is added here because WriteLine below ends this last header line.
                headerBuilder.AppendFormat("SessionName§{0}", header.SessionName);
            }

            this.writer.WriteLine(headerBuilder.ToString());
        }

        /// <summary>
        /// Writes the module list.
        /// </summary>
        /// <remarks>
        /// The module list custom type records should be written before any other
        /// module-related data and after the header.
        /// </remarks>
        /// <param name="modules">The collection of SnapshotModule instances to write.</param>
        public void WriteModules(IEnumerable<SnapshotModule> modules)
        {
            StringBuilder moduleBuilder = new StringBuilder();
            // The leading blank line separates this section from the preceding header output.
            moduleBuilder.AppendLine();
            moduleBuilder.AppendLine("[MODULES]");

            foreach (SnapshotModule module in modules)
            {
                // Module line layout: Id, ModuleId, EcuId, Name, ShortName, ApplicationName,
                // Protocol.
                moduleBuilder.AppendFormat(
                    CultureInfo.CurrentCulture,
                    "{0}§{1}§{2}§{3}§{4}§{5}§{6}",
                    module.Id,
                    module.ModuleId,
                    module.EcuId,
                    module.Name,
                    module.ShortName,
                    module.ApplicationName,
                    module.Protocol);

                moduleBuilder.AppendLine();
            }

            this.writer.WriteLine(moduleBuilder.ToString());
        }

        /// <summary>
        /// Writes the module parameter detail list.
        /// </summary>
        /// <param name="modules">The collection of SnapshotModule instances to write.</param>
        public void WriteParameterDetails(IEnumerable<SnapshotModule> modules)
        {
            StringBuilder paramBuilder = new StringBuilder();
            paramBuilder.AppendLine("[PARAMETERS]");

            foreach (SnapshotModule module in modules)
            {
                foreach (KeyValuePair<int, SnapshotParameterDetail> paramDetail in module.ParameterDetails)
                {
                    SnapshotParameterDetail param = paramDetail.Value;

                    StringBuilder cats = new StringBuilder();

                    // Joins category Ids with commas and no trailing comma. Ids 3 and 5 give
                    // "3,5", and a parameter with no categories gets an empty field.
                    for (int i = 0; i < param.Categories.Count; i++)
                    {
                        cats.Append(param.Categories[i].Id);

                        if (i < param.Categories.Count - 1)
                        {
                            cats.Append(",");
                        }
                    }

                    // Common fields for each parameter: module Id, category list, parameter Id,
                    // description, and IsEnum as 1 or 0 via Convert.ToInt32.
                    paramBuilder.AppendFormat(
                        CultureInfo.CurrentCulture,
                        "{0}§{1}§{2}§{3}§{4}",
                        module.Id,
                        cats,
                        param.Id,
                        param.Description,
                        Convert.ToInt32(param.IsEnum));

                    // Enum parameters append one value and description pair per enumeration, so
                    // Off=0 and On=1 give "§0§Off§1§On". Other parameters append the English and
                    // metric unit names.
                    if (param.IsEnum)
                    {
                        foreach (SnapshotParameterEnumeration enumeration in param.Enumerations)
                        {
                            paramBuilder.AppendFormat(
                                CultureInfo.CurrentCulture,
                                "§{0}§{1}",
                                enumeration.Value,
                                enumeration.Description);
                        }
                    }
                    else
                    {
                        paramBuilder.AppendFormat(
                            CultureInfo.CurrentCulture,
                            "§{0}§{1}",
                            param.EnglishUnits,
                            param.MetricUnits);
                    }

                    paramBuilder.AppendLine();
                }
            }

            // Write is used instead of WriteLine because every row already ends with a line break.
            // The blank line before [DATA] comes from WriteStartOfData.
            this.writer.Write(paramBuilder.ToString());
        }

        /// <summary>
        /// Writes the start tag for the data items.
        /// </summary>
        public void WriteStartOfData()
        {
            StringBuilder dataBuilder = new StringBuilder();
            // The blank line separates [DATA] from the preceding section, since
            // WriteParameterDetails adds no trailing blank line.
            dataBuilder.AppendLine();
            dataBuilder.Append("[DATA]");

            this.writer.WriteLine(dataBuilder.ToString());
        }

        /// <summary>
        /// Disposes the underlying resources of this instance.
        /// </summary>
        /// <param name="disposing">Indicates whether to release managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The class has no finalizer, so a call with false releases nothing.
            if (disposing)
            {
                this.writer.Dispose();
            }
        }

        /// <summary>
        /// Disposes this instance and its unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize follows the standard dispose pattern so that any derived finalizer
            // is skipped once disposal has run.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
