/*
 * Drives the forgot-password view. The constructor subscribes to the view's events. A reset asks
 * the user to confirm for the entered username, then runs the service call on a thread-pool thread
 * while a busy dialog is shown. The result comes back through RootWorkItem.BeginInvoke rather than
 * running on the worker, and that step hides the dialog and shows the outcome. The
 * [ServiceDependency] properties are read inside the event handlers, so they must be filled before
 * any view event fires.
 */
using System;
using System.Threading;
using Dorvodor.IQ.Urs;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
	public class ForgotPasswordPresenter
	{
		public ForgotPasswordPresenter( IForgotPasswordView view )
		{
			View = view;
			View.Disposed += View_Disposed;
			View.NavigateBack += View_NavigateBack;
			View.ResetPassword += View_ResetPassword;
		}

		private IForgotPasswordView View
		{
			get;
			set;
		}

		[ServiceDependency]
		private IAccountServiceWrapper AccountServiceWrapper
		{
			get;
			set;
		}
		
		[ServiceDependency]
		private IMessageDialogService MessageDialogService
		{
			get;
			set;
		}

		[ServiceDependency]
		private ITaskDialogService TaskDialogService
		{
			get;
			set;
		}

		private void View_Disposed( object sender, EventArgs e )
		{
			// Ties the presenter's lifetime to its view, dropping it from the root work item once
			// the view is disposed.
			RootWorkItem.Items.Remove( this );
		}

		private void View_NavigateBack( object sender, EventArgs e )
		{
			ApplicationController.NavigateBack();
		}

		private void View_ResetPassword( object sender, EventArgs e )
		{
			// A null or empty username throws instead of showing a message, so the view must
			// supply one before raising ResetPassword.
			if ( string.IsNullOrEmpty( View.Username ) )
			{
				throw new InvalidOperationException();
			}

			string message = string.Format( Strings.ResetPasswordForUsername, View.Username );
			MessageDialogResult result = MessageDialogService.ShowDialog( message, MessageDialogButtons.YesNo );
			if ( result == MessageDialogResult.Yes )
			{
				TaskDialogService.Show( Strings.ResettingPassword );
				// The username goes in as the work item state, so the worker uses this value even
				// if the view changes afterwards.
				ThreadPool.QueueUserWorkItem( ResetPasswordThread, View.Username );
			}
		}

		private void ResetPasswordComplete( UserResponseCode userResponseCode )
		{
			TaskDialogService.Hide();

			string message;

			switch ( userResponseCode )
			{
				case UserResponseCode.Success:
					message = Strings.TemporaryPasswordSent;
					break;

				default:
					// Any code other than Success, including values not named here, takes its text
					// from UserResponseCodeLookup.
					message = UserResponseCodeLookup.GetMessage( userResponseCode );
					break;
			}

			MessageDialogService.ShowDialog( message );
		}

		private void ResetPasswordThread( object state )
		{
			string username = state as string;

			UserResponseCode userResponseCode = AccountServiceWrapper.ResetPassword( username );

			// The worker waits two seconds after the call returns before queuing the completion,
			// so the busy dialog stays up at least that long after the reply.
			Thread.Sleep( 2000 );

			RootWorkItem.BeginInvoke( ( Action )delegate
			{
				ResetPasswordComplete( userResponseCode );
			} );
		}
	}
}
