using System.Collections.Generic;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Base class for all types of test arguments.
    /// </summary>
    public abstract class TestArgument
    {
        /// <summary>
        /// Argument's descriptions. Reads from config file.
        /// </summary>
        public string Description = string.Empty;
    }

    /// <summary>
    /// Could hold info about argument described by numbers.
    /// </summary>
    public class NumericTestArgument : TestArgument
    {
        /// <summary>
        /// Units for value of numeric test argument.
        /// </summary>
        public string Units = string.Empty;
        /// <summary>
        /// Min value for test argument.
        /// </summary>
        public string Minimum = string.Empty;
        /// <summary>
        /// Max value for test argument.
        /// </summary>
        public string Maximum = string.Empty;
        /// <summary>
        /// Default value for test argument.
        /// </summary>
        public string Default = string.Empty;
    }

    /// <summary>
    /// Could hold info about argument described by any value of string type, on screen is shown by TextBox.
    /// </summary>
    public class StringTestArgument : TestArgument
    {
        /// <summary>
        /// Max char cout for test argument.
        /// </summary>
        public int Length;
    }

    /// <summary>
    /// Could hold info about argument described by set of Enumeration, view is shown by ComboBox.
    /// </summary>
    public class EnumeratedTestArgument : TestArgument
    {
        /// <summary>
        /// Enumeration for test argument.
        /// </summary>
        public List<string> Enumerations = new List<string>();
    }
}
