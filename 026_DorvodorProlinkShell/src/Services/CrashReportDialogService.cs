/*
 * Builds a crash report form for the given exception, shows it, and returns the
 * MessageDialogResult produced by the form's ShowDialog call.
 */
using System;
using Dorvodor.Prolink.Shell.Dialogs;
using Dorvodor.Prolink.Infrastructure.Services;

namespace Dorvodor.Prolink.Shell.Services
{
    class CrashReportDialogService : ICrashReportDialogService
    {
        public MessageDialogResult ShowDialog(Exception exception)
        {
            CrashReportForm crashReportForm = new CrashReportForm(exception);
            return crashReportForm.ShowDialog();
        }
    }
}
