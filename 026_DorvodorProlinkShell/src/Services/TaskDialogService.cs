/*
 * Shows a message form over the body workspace and disables the header workspace while it is up.
 * Show saves the header's enabled state, and Hide restores it, so each Show should be paired with
 * a Hide.
 */
namespace Dorvodor.Prolink.Shell.Services
{
    using System;
    using System.Windows.Forms;
    using OpenNETCF.IoC;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.Prolink.Shell.Dialogs;

    class TaskDialogService : ITaskDialogService, IDisposable
    {
        /// <summary>
        /// Milliseconds; Hide waits until this long has passed since the latest Show.
        /// </summary>
        private const int MinimumDuration = 1000;

        private TaskForm taskForm;
        private bool previousHeaderState;
        private int startTicks;

        public TaskDialogService()
        {
            this.taskForm = new TaskForm();
        }

        public void Hide()
        {
            // don't allow the form to hide quickly. when it shows and hides quickly
            // it flashes against the background, and thus appears to not work at all
            while (Environment.TickCount - this.startTicks < MinimumDuration)
            {
                // Keeps handling window messages during the wait so the form can still paint.
                Application.DoEvents();
            }

            this.taskForm.Hide();

            Control header = (Control)RootWorkItem.Workspaces.Get("workspace:Header");
            header.Enabled = this.previousHeaderState;
        }

        public void Show(string message)
        {
            Control header = (Control)RootWorkItem.Workspaces.Get("workspace:Header");
            // Only a Show made while the form is hidden saves the header state. A repeated Show
            // would otherwise save false, and Hide would leave the header disabled.
            if (!this.taskForm.Visible)
            {
                this.previousHeaderState = header.Enabled;
                header.Enabled = false;
            }

            Control body = (Control)RootWorkItem.Workspaces.Get("workspace:Body");
            this.taskForm.Bounds = body.Bounds;
            this.taskForm.Message = message;
            this.taskForm.Owner = body.Parent as Form;
            this.taskForm.Show();
            this.taskForm.Refresh();

            // Set on every Show, so a later Show restarts the minimum wait.
            this.startTicks = Environment.TickCount;
        }

        public void Dispose()
        {
            this.taskForm.Dispose();
        }
    }
}
