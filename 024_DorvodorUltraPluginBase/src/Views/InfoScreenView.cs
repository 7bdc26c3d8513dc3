namespace Dorvodor.Ultra.Plugin.Base.Views
{
    using System;
    using Dorvodor.IQ.SimpleHtml;
    using Dorvodor.Presenter.Plugin.Base;
    using Dorvodor.Presenter.Plugin.Base.Views;

    /// <summary>
    /// Shows the HTML information text of a test. Back returns to PreviousView when one is set,
    /// and otherwise navigates back one step. Printing prints the text shown.
    /// </summary>
    public class InfoScreenView : GenericView, IInfoScreenView
    {
        private SimpleBrowser browserInfo;

        public InfoScreenView()
        {
            this.browserInfo = new SimpleBrowser();
            // Layout is suspended while the browser is sized and added, and laid out once at the
            // end.
            this.specialTestPanel1.SuspendLayout();
            // An information screen has no test to start; the quit button serves as Back.
            this.buttonStartTest.Visible = false;
            this.buttonQuitTest.Text = "Back";
            this.browserInfo.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.browserInfo.Location = new System.Drawing.Point(10, 40);
            this.browserInfo.Name = "browserInfo";
            this.browserInfo.Size = new System.Drawing.Size(780, 433);
            this.specialTestPanel1.Controls.Add(this.browserInfo);
            this.specialTestPanel1.ResumeLayout(false);
            this.Name = "InfoScreenView";
            // The base view's browser is this one, so what it prints or shows is the information
            // text.
            this.simpleBrowser = this.browserInfo;
            this.QuitTestButtonClicked += new EventHandler(this.InfoScreenView_QuitTestButtonClicked);
        }

        public string InfoText
        {
            get { return this.browserInfo.Html; }
            set { this.browserInfo.Html = value; }
        }

        public int TestId { get; set; }

        public string PreviousView { get; set; }

        /// <summary>
        /// True only when there is HTML to show.
        /// </summary>
        public bool CheckInfoVisibility()
        {
            return !String.IsNullOrEmpty(InfoText);
        }

        private void InfoScreenView_QuitTestButtonClicked(object sender, EventArgs e)
        {
            // An explicit previous view wins over the navigation history.
            if (!String.IsNullOrEmpty(PreviousView))
            {
                ApplicationController.NavigateTo(PreviousView);
            }
            else
            {
                ApplicationController.NavigateBack();
            }
        }
    }
}
