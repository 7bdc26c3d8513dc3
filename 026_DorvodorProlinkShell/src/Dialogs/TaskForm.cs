namespace Dorvodor.Prolink.Shell.Dialogs
{
    using System;
    using System.Windows.Forms;
    using Dorvodor.Prolink.Shell.Views;

    /// <summary>
    /// Borderless busy window laid over the body workspace while a task runs; it shows a TaskView
    /// with the message and the pin wheel.
    /// </summary>
    public class TaskForm : Form
    {
        private readonly TaskView taskView;

        public TaskForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.taskView = new TaskView();
            this.taskView.Dock = DockStyle.Fill;
            this.Controls.Add(this.taskView);
        }

        public string Message
        {
            get
            {
                return this.taskView.Message;
            }

            set
            {
                this.taskView.Message = value;
                this.taskView.Invalidate();
            }
        }

        /// <summary>
        /// The pin wheel turns only while the form is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                this.taskView.OnActivated();
            }
            else
            {
                this.taskView.OnDeactivated();
            }

            base.OnVisibleChanged(e);
        }
    }
}
