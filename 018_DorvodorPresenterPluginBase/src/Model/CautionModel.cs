using System;

namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Caution model.
    /// </summary>
    public class CautionModel
    {
        /// <summary>
        /// Caution.
        /// </summary>
        public String caution;

        /// <summary>
        /// HTML text.
        /// </summary>
        public String html;

        /// <summary>
        /// Message buttons.
        /// </summary>
        public MessageButtons buttons;

        /// <summary>
        /// Result callback.
        /// </summary>
        public Action<DialogResult> ResultCallback;
    }
}
