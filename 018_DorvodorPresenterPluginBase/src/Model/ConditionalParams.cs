/*
 * Describes conditions on datapoints and checks them at run time. Each ConditionalValue pairs a
 * Datapoint with a trigger type and either a single trigger value or a list of allowed values.
 * Value builds a display line from a localized trigger word. IsInRange refreshes the datapoint and
 * tests it, numerically when both sides parse and as upper-cased text otherwise. Update merges two
 * conditions on the same datapoint by keeping the tighter limit. ConditionalParams groups a list
 * of these conditions under a test name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    public class ConditionalValue
    {
        /// <summary>
        /// Leaves Datapoint null and TriggerRange unset, so Value and IsInRange need Datapoint
        /// assigned before use.
        /// </summary>
        internal ConditionalValue() { }
        /// <summary>
        /// namespaceName only chooses the base name of the resource set that supplies the trigger
        /// words.
        /// </summary>
        public ConditionalValue(Datapoint datapoint, TriggerType triggerType, string triggerValue, string namespaceName)
        {
            Datapoint = datapoint;
            TriggerType = triggerType;
            TriggerValue = triggerValue;
            this.namespaceName = namespaceName;
        }

        public ConditionalValue(Datapoint datapoint, TriggerType triggerType, string triggerValue)
        :this(datapoint, triggerType, triggerValue, null)
        {
        }

        /// <summary>
        /// The manager is static, so every instance shares it; it is built from the namespaceName
        /// of whichever instance first reads resourceManager, and later instances reuse it
        /// unchanged.
        /// </summary>
        private static ResourceManager manager;
        public ResourceManager resourceManager
        {
            get
            {
                if (manager == null)
                {
                    // With a namespace "Ns" the base name is "Ns.Properties.Resources"; with null
                    // it falls back to the executing assembly's simple name, and resources are
                    // always looked up in the executing assembly.
                    manager = new ResourceManager(string.Format("{0}.Properties.Resources",
                                                        this.namespaceName ?? Assembly.GetExecutingAssembly().GetName().Name),
                                                  Assembly.GetExecutingAssembly());
                }

                return manager;
            }
        }
        private string namespaceName;

        /// <summary>
        /// Range form for InRange checks: TriggerValue is empty and namespaceName is null, so the
        /// resource name comes from the assembly name.
        /// </summary>
        public ConditionalValue(Datapoint datapoint, TriggerType triggerType, List<string> triggerRange)
        {
            Datapoint = datapoint;
            TriggerType = triggerType;
            TriggerValue = string.Empty;
            TriggerRange = triggerRange;
            namespaceName = null;
        }

        public TriggerType TriggerType { get; set; }

        public Datapoint Datapoint { get; set; }

        public string TriggerValue { get; set; }

        public List<string> TriggerRange { get; set; }

        /// <summary>
        /// Text is formatted with invariant-culture resource lookups; the result reads as value,
        /// trigger word, limit and units, or as value, trigger word and a braced list for InRange.
        /// </summary>
        public string Value
        {
            get
            {
                string result = string.Empty;

                string trigger;
                switch (TriggerType)
                {
                    case TriggerType.None:
                        trigger = this.resourceManager.GetString("Maximum", CultureInfo.InvariantCulture);
                        break;
                    case TriggerType.Minimum:
                        trigger = this.resourceManager.GetString("Minimum", CultureInfo.InvariantCulture);
                        break;
                    case TriggerType.Maximum:
                        trigger = this.resourceManager.GetString("Maximum", CultureInfo.InvariantCulture);
                        break;
                    case TriggerType.Equal:
                        trigger = this.resourceManager.GetString("Equal", CultureInfo.InvariantCulture);
                        break;
                    case TriggerType.NotEqual:
                        trigger = this.resourceManager.GetString("NotEqual", CultureInfo.InvariantCulture);
                        break;
                    case TriggerType.InRange:
                        trigger = this.resourceManager.GetString("InRange", CultureInfo.InvariantCulture);
                        break;
                    default:
                        trigger = string.Empty;
                        break;
                }

                // An "N/A" datapoint, in any letter case, replaces the whole line with a fixed
                // message, whatever the trigger type.
                if(string.Equals(Datapoint.Value, "N/A", System.StringComparison.OrdinalIgnoreCase))
                {
                    result = "Value is N/A. Cannot proceed.";
                }
                else if (TriggerType != TriggerType.InRange)
                {
                    // For example, Value "5", TriggerValue "10", Units "V" and trigger word T give
                    // "5 T 10 V".
                    result = string.Format("{0} {1} {2} {3}", Datapoint.Value, trigger, TriggerValue, Datapoint.Units);
                }
                else if (TriggerRange.Count > 0)
                {
                    // For a range ["A", "B"] this builds "{ A, B }"; TriggerRange must not be null
                    // here.
                    string triggerRangeString = "{ ";
                    for (int i = 0; i < TriggerRange.Count; i++)
                    {
                        triggerRangeString += TriggerRange[i];
                        if (i != TriggerRange.Count - 1)
                        {
                            triggerRangeString += ", ";
                        }
                    }
                    triggerRangeString += " }";
                    result = string.Format("{0} {1} {2}", Datapoint.Value, trigger, triggerRangeString);
                }

                // For InRange with an empty range no branch sets result, so an empty string is
                // returned.
                return result;
            }
        }

        /// <summary>
        /// Returns true if current datapoint matches the trigger criteria, else false
        /// </summary>
        /// <returns></returns>
        public bool IsInRange()
        {
            // Reads a fresh value from the datapoint before testing, so the check reflects the
            // current reading rather than the value held when the condition was built.
            Datapoint.UpdateAttributes(DatapointAttributes.Value);
            if (string.Equals(Datapoint.Value, "N/A", System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            decimal triggerValue;
            // The numeric path is taken only when TriggerValue parses; if the datapoint value then
            // fails to parse, the method falls through to false.
            if (ParseHelper.TryParse(TriggerValue, out triggerValue))
            {
                decimal dpValue = triggerValue;
                if (ParseHelper.TryParse(Datapoint.Value, out dpValue))
                {
                    // Limits are exclusive: with Maximum 100, a value of 99.5 passes but 100
                    // fails; with Minimum 10, only values above 10 pass.
                    if ((TriggerType == TriggerType.Maximum && dpValue < triggerValue) ||
                        (TriggerType == TriggerType.Minimum && dpValue > triggerValue) ||
                        (TriggerType == TriggerType.Equal && dpValue == triggerValue) ||
                        (TriggerType == TriggerType.NotEqual && dpValue != triggerValue))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // InRange is checked only when TriggerValue does not parse; a match against any
                // range entry, ignoring case, returns true, and no entries gives false.
                if (TriggerType == TriggerType.InRange)
                {
                    string value = Datapoint.Value.ToString().ToUpper();
                    foreach (string trigger in TriggerRange)
                    {
                        if (value == trigger.ToUpper())
                        {
                            return true;
                        }
                    }
                    return false;
                }
                // A trigger that does not parse is compared as text with culture rules, and here
                // Maximum needs the value to sort before the trigger. That matches the
                // numeric direction.
                int compareResult = string.Compare(Datapoint.Value.ToString().ToUpper(), TriggerValue.ToUpper());
                if (TriggerType == TriggerType.Maximum && compareResult < 0)
                {
                    return true;
                }
                if (TriggerType == TriggerType.Minimum && compareResult > 0)
                {
                    return true;
                }
                if (TriggerType == TriggerType.Equal && compareResult == 0)
                {
                    return true;
                }
                if (TriggerType == TriggerType.NotEqual && compareResult != 0)
                {
                    return true;
                }
            }

            // Reached when a comparison fails, when the datapoint value does not parse, or for
            // None or InRange with a parsing TriggerValue.
            return false;
        }

        /// <summary>
        /// Updates this ConditionalValue trigger value with the compariable value if the trigger types match
        /// and the compareable value is associated with the same date point.
        /// </summary>
        /// <param name="compareConditionalValue"></param>
        /// <returns></returns>
        public bool Update(ConditionalValue compareConditionalValue)
        {
            bool result = false;
            // Two conditions match only when their datapoints share the same LongDescription and
            // their trigger types are equal.
            if (compareConditionalValue.Datapoint.LongDescription == Datapoint.LongDescription &&
                compareConditionalValue.TriggerType == TriggerType)
            {
                decimal triggerValue = 0;
                decimal comparableValue = 0;
                // Both trigger values must parse; otherwise nothing changes and false is returned.
                if (ParseHelper.TryParse(TriggerValue, out triggerValue) &&
                    ParseHelper.TryParse(compareConditionalValue.TriggerValue, out comparableValue))
                {
                    switch (TriggerType)
                    {
                        // Minimum keeps the larger bound: current "5" and other "8" leave
                        // TriggerValue "8"; the other's text is copied as is.
                        case TriggerType.Minimum:
                            if (triggerValue < comparableValue)
                            {
                                TriggerValue = compareConditionalValue.TriggerValue;
                            }
                            // True means the conditions were merged, even when the current bound
                            // was already the tighter one and nothing changed.
                            result = true;
                            break;
                        // Maximum keeps the smaller bound: current "100" and other "90" leave
                        // TriggerValue "90".
                        case TriggerType.Maximum:
                            if (triggerValue > comparableValue)
                            {
                                TriggerValue = compareConditionalValue.TriggerValue;
                            }
                            result = true;
                            break;
                    }
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Groups the conditions of one test with that test's name.
    /// </summary>
    public class ConditionalParams
    {
        public ConditionalParams(List<ConditionalValue> values, string name)
        {
            this.conditionalValues = values;
            this.testName = name;
        }

        public ConditionalParams()
        {
            // The default constructor leaves the list null, so callers must check it before
            // iterating.
            this.conditionalValues = null;
            this.testName = string.Empty;
        }

        public List<ConditionalValue> conditionalValues { get; set; }
        public string testName { get; set; }
    }
}
