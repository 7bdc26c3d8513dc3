using System.Collections.Generic;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Calculates the average of a set of numbers.
    /// </summary>
    class Averager
    {
        /// <summary>
        /// Holds values to be averaged.
        /// </summary>
        /// <remarks>This is private so there can only be the array of values.  No mix of member variables and arrays.</remarks>
        private List<double> values;

        /// <summary>
        /// Initializes an object used to calculate an average of an array of numbers.
        /// </summary>
        public Averager()
        {
            // The list starts empty. GetAverage called before any AddValue divides zero by zero.
            this.values = new List<double>();
        }

        /// <summary>
        /// Adds a value to an array for averaging.
        /// </summary>
        /// <param name="value">The value to add.</param>
        public void AddValue(double value)
        {
            this.values.Add(value);
        }

        /// <summary>
        /// Calculates the average of the values added up to now.  Actually, AddValue and GetAverage could be
        /// called alternately- running average.
        /// </summary>
        public double GetAverage()
        {
            // Every call sums the whole list again, so values added between calls all count. For
            // example, 2 and 4 give 3, and after adding 9 the result is 5.
            double sum = 0;
            foreach (double value in this.values)
            {
                sum += value;
            }
            // An empty list gives 0.0 / 0, which is NaN in double arithmetic, not an exception.
            return sum / this.values.Count;
        }
    }
}
