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
    /// Shows the secure gateway's status and offers the choices the presenter allows: Continue or
    /// Try Again as the first footer button, Cancel as the second.
    /// </summary>
    public class SecureGatewayView : ProlinkView, ISecureGatewayView, IButtonSupport
    {
        private Label labelTitle;
        private Label labelMessage;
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
                (Parent as IButtonSupporter)?.UpdateButtons();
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
                labelTitle.Text = value?.Title;
                labelMessage.Text = value?.Message;
            }
        }

        /// <summary>
        /// Continue when it is offered, else Try Again.
        /// </summary>
        private SecureGatewayChoices FirstChoice
        {
            get { return (choices & SecureGatewayChoices.Continue) != 0 ? SecureGatewayChoices.Continue : choices & SecureGatewayChoices.TryAgain; }
        }

        public Action Button1Action { get { return () => OnChoiceSelected(FirstChoice); } }
        public bool Button1Enabled { get { return FirstChoice != SecureGatewayChoices.None; } }
        public string Button1Text { get { return FirstChoice == SecureGatewayChoices.TryAgain ? "Try Again" : "Continue"; } }
        public Action Button2Action { get { return () => OnChoiceSelected(SecureGatewayChoices.Cancel); } }
        public bool Button2Enabled { get { return (choices & SecureGatewayChoices.Cancel) != 0; } }
        public string Button2Text { get { return "Cancel"; } }
        public bool BackButtonVisible { get { return false; } }

        private void OnChoiceSelected(SecureGatewayChoices choice)
        {
            ChoiceSelected?.Invoke(this, new GenericEventArgs<SecureGatewayChoices>(choice));
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            labelMessage = new Label();
            SuspendLayout();
            labelTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            labelTitle.Location = new Point(50, 60);
            labelTitle.Size = new Size(700, 30);
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            labelMessage.Location = new Point(50, 110);
            labelMessage.Size = new Size(700, 200);
            labelMessage.TextAlign = ContentAlignment.TopCenter;
            Controls.Add(labelTitle);
            Controls.Add(labelMessage);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
