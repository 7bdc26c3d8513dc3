/*
 * Shows repair-connect content in a full-size web browser, either from an HTML string or by
 * navigating to a URI. Through IButtonSupport it reports no extra buttons, and a back button only
 * when it is not the first smart part in its workspace.
 */
using System;
using System.Linq;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    public partial class RepairConnectDataView : ProlinkView, IButtonSupport
    {
        #region Constructor(s)

        public RepairConnectDataView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public string Data
        {
            set
            {
                // There is no getter, so the shown markup can't be read back through this
                // property.
                webBrowser1.DocumentText = value;
            }
        }
        
        public Uri Uri
        {
            set
            {
                webBrowser1.Navigate(value);
            }
        }

        public bool BackButtonVisible
        {
            get
            {
                if (Workspace != null)
                {
                    var tabs = Workspace.SmartParts.ToList();
                    // Index 0 is the first smart part, and IndexOf gives -1 if the active part is
                    // missing from the list. Both cases hide the back button.
                    var index = tabs.IndexOf(Workspace.ActiveSmartPart);
                    return index > 0;
                }
                return false;
            }
        }

        /// <summary>
        /// Both button slots report no action, no text and disabled.
        /// </summary>
        public Action Button1Action
        {
            get { return null; }
        }

        public bool Button1Enabled
        {
            get { return false; }
        }

        public string Button1Text
        {
            get { return null; }
        }

        public Action Button2Action
        {
            get { return null; }
        }

        public bool Button2Enabled
        {
            get { return false; }
        }

        public string Button2Text
        {
            get { return null; }
        }

        #endregion
    }
}
