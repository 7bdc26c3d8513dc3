using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Shows the secure gateway's status and offers the choices the presenter allows on its own
    /// buttons: Continue or Try Again as the first, Cancel as the second.
    /// </summary>
    public class SecureGatewayView : ProlinkView, ISecureGatewayView
    {
        private Label labelTitle;
        private Label labelMessage;
        private ProlinkButton buttonFirst;
        private ProlinkButton buttonCancel;
        private SecureGatewayChoices choices;
        private SecureGatewayStatusMessage status;

        public SecureGatewayView()
        {
            InitializeComponent();
        }

        public event EventHandler<GenericEventArgs<SecureGatewayChoices>> ChoiceSelected;

        public SecureGatewayChoices Choices
        {
            get
            {
                return choices;
            }

            set
            {
                choices = value;
                // The first button shows when Continue or TryAgain is offered. Its caption reads
                // Try Again only when Continue is absent.
                buttonFirst.Visible = FirstChoice != SecureGatewayChoices.None;
                buttonFirst.Text = FirstChoice == SecureGatewayChoices.TryAgain ? "Try Again" : "Continue";
                // Choices is a flag set, so Cancel is shown independently of the first button.
                buttonCancel.Visible = (choices & SecureGatewayChoices.Cancel) != 0;
            }
        }

        public SecureGatewayStatusMessage Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
                // A null status blanks both labels.
                labelTitle.Text = value?.Title;
                labelMessage.Text = value?.Message;
            }
        }

        /// <summary>
        /// Continue when it is offered, else Try Again.
        /// </summary>
        private SecureGatewayChoices FirstChoice
        {
            // With both flags set, Continue wins. Without Continue the result is the TryAgain
            // flag, or no flag at all, which hides the first button.
            get { return (choices & SecureGatewayChoices.Continue) != 0 ? SecureGatewayChoices.Continue : choices & SecureGatewayChoices.TryAgain; }
        }

        private void OnChoiceSelected(SecureGatewayChoices choice)
        {
            // Handlers receive a single choice, never the whole set.
            ChoiceSelected?.Invoke(this, new GenericEventArgs<SecureGatewayChoices>(choice));
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            labelMessage = new Label();
            buttonFirst = new ProlinkButton();
            buttonCancel = new ProlinkButton();
            SuspendLayout();
            labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            labelTitle.Location = new Point(50, 60);
            labelTitle.Size = new Size(700, 30);
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            labelMessage.Location = new Point(50, 110);
            labelMessage.Size = new Size(700, 200);
            labelMessage.TextAlign = ContentAlignment.TopCenter;
            buttonFirst.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonFirst.Location = new Point(480, 380);
            buttonFirst.Size = new Size(150, 40);
            buttonFirst.Text = "Continue";
            buttonFirst.Visible = false;
            buttonFirst.Click += (sender, e) => OnChoiceSelected(FirstChoice);
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Location = new Point(640, 380);
            buttonCancel.Size = new Size(150, 40);
            buttonCancel.Text = "Cancel";
            buttonCancel.Visible = false;
            buttonCancel.Click += (sender, e) => OnChoiceSelected(SecureGatewayChoices.Cancel);
            Controls.Add(buttonFirst);
            Controls.Add(buttonCancel);
            Controls.Add(labelTitle);
            Controls.Add(labelMessage);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
