using System.Collections.Generic;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Info that using for generation Lamp Test View with DynamicView tool.
    /// </summary>
    public class LampTestModel
    {
        /// <summary>
        /// Index of lamp in lamps list.
        /// </summary>
        public int CurrentIndex { get; set; }

        /// <summary>
        /// Name of current test.
        /// </summary>
        public string TestName { get; set; }

        /// <summary>
        /// Return static string of lamps status: indexed lamp status + all lamps
        /// </summary>
        public string LampStatus { get; set; }

        /// <summary>
        /// Image for showing on Test View.
        /// </summary>
        public string Image { get; set; }

        /// <summary>
        /// Cached information about lamps.
        /// </summary>
        private List<Lamp> lamps = new List<Lamp>();

        /// <summary>
        /// return list of lamps.
        /// </summary>
        /// <returns></returns>
        public List<Lamp> GetLamps()
        {
            // Returns the cached list itself, not a copy, so changes made by callers affect the
            // cache.
            return lamps;
        }

        /// <summary>
        /// Save list of Lamp in cache.
        /// </summary>
        /// <param name="lst">List of lamps.</param>
        public void SetLamps(List<Lamp> lst)
        {
            // Appends rather than replaces, so lamps from earlier calls stay cached. Contains uses
            // reference equality because Lamp does not override Equals, so a new Lamp with the
            // same index is still added.
            foreach (var lamp in lst)
            {
                if (!lamps.Contains(lamp))
                {
                    lamps.Add(lamp);
                }
            }
        }
    }
}
