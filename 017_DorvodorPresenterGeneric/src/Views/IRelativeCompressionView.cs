/*
 * Declares the compression test screen's view contract. Callers drive it almost entirely through
 * write-only properties that set labels, button states and the graph, and hear of user action only
 * through the reset event.
 */
using System;
using Dorvodor.Presenter.Generic.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Presenter.Generic.Views
{
    /// <summary>
    /// Defines the members for the "Mini Wizard" display
    /// </summary>
    public interface IRelativeCompressionView :
        IGenericView,
        ISmartPart,
        IDisposable
    {
        #region events

        event EventHandler ResetButtonClicked;

        #endregion

        #region properties

        bool CountdownLabelVisible { set; }

        string CountdownLabelText { set; }

        string ProgressLabelText { set; }

        string CrankRpmLabelText { set; }

        bool GraphVisible { set; }

        #endregion

        void UpdateGraphData(double[] plotPoints);

        /// <summary>
        /// Gives the graph its test type, cylinder count and firing order, separately from the
        /// plotted values.
        /// </summary>
        void UpdateGraphAttributes(CompressionTestType type, int numCylinders, string firingOrder);
        #region Relative Compression

        /// <summary>
        /// Write-only, so the view cannot report which cylinder is set as cut.
        /// </summary>
        int CutCylinder { set; }

        bool CylinderButtonsVisible { set; }

        bool CylinderButtonsEnabled { set; }

        bool PrintButtonVisible { set; }

        bool QuickListButtonEnabled { set; }

        bool ResetButtonEnabled { set; }

        #endregion
    }
}
