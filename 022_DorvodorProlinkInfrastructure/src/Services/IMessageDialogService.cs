/*
 * Message dialog contract. Two ShowDialog calls return a result, while Show returns nothing and
 * takes a response value instead.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface IMessageDialogService : IDisposable
    {
        MessageDialogResult ShowDialog(string message);
        MessageDialogResult ShowDialog(string message, MessageDialogButtons buttons);
        void Show(string message, MessageDialogButtons buttons, MessageDialogResponse response);
    }
}
