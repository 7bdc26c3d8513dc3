/*
 * Shows a crash report dialog for an exception and returns the user's choice.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ICrashReportDialogService
    {
        MessageDialogResult ShowDialog(Exception exception);
    }
}
