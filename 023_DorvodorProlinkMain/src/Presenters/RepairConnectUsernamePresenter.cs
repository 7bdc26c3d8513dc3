/*
 * Lets the user change the stored RepairConnect username and password. Activation fills the view
 * from settings, and Update checks the new values and copies the old and new pairs into private
 * fields. A thread-pool worker then sends the change to the service. The worker hands its response
 * or exception to EstablishAccountComplete through RootWorkItem.BeginInvoke. On success, the new
 * pair is saved and OnSuccessAction runs, or the view's workspace navigates back if no action was
 * given.
 */
using System;
using System.Net;
using System.Threading;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Infrastructure.ExtensionMethods;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Dorvodor.Prolink.Common;
using Renrizo.RepairConnect.Sdk.ServiceProxy.AuthenticationServiceReference;

namespace Dorvodor.Prolink.Main.Presenters
{
	public class RepairConnectUsernamePresenter
	{
		/// <summary>
		/// These four fields carry the credentials from Update to the worker, and the new pair on
		/// to the completion handler; each Update that passes validation overwrites them.
		/// </summary>
		private string oldUsername;
		private string oldPassword;
		private string newUsername;
		private string newPassword;

		public RepairConnectUsernamePresenter( IRepairConnectUsernameView view )
		{
			IRepairConnectUsernameView = view;

			IRepairConnectUsernameView.Activated += IRepairConnectUsernameView_Activated;
			IRepairConnectUsernameView.Disposed += IRepairConnectUsernameView_Disposed;
			IRepairConnectUsernameView.NavigateBack += IRepairConnectUsernameView_NavigateBack;
			IRepairConnectUsernameView.Update += IRepairConnectUsernameView_Update;
		}

		/// <summary>
		/// Set only by the constructor, which also wires all four view events.
		/// </summary>
		public IRepairConnectUsernameView IRepairConnectUsernameView
		{
			get;
			private set;
		}

		[ServiceDependency]
		private IMessageDialogService MessageDialogService
		{
			get;
			set;
		}

		[ServiceDependency]
		private IRepairConnectService RepairConnectService
		{
			get;
			set;
		}

		[ServiceDependency]
		private IRepairConnectSettings RepairConnectSettings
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

		/// <summary>
		/// Optional callback run after a successful update in place of navigating back; when null,
		/// the presenter navigates back within the view's own workspace.
		/// </summary>
		public Action OnSuccessAction
		{
			get;
			set;
		}

		private void EstablishAccountComplete( UpdateUserNamePasswordResponse response, Exception ex )
		{
			// Clears any earlier error first, so only the outcome of this attempt stays on screen.
			IRepairConnectUsernameView.ShowErrorMessage( string.Empty );

			if ( ex == null )
			{
				switch ( response.RepositoryStatus )
				{
					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginSuccess:
						RepairConnectSettings.Username = newUsername;
						RepairConnectSettings.Password = newPassword;
						// The settings are saved before the dialog is hidden, so the stored
						// credentials are already updated when OnSuccessAction or the navigation
						// runs.
						RepairConnectSettings.Save();

						TaskDialogService.Hide();
						MessageDialogService.ShowDialog( "Username and password updated successfully" );

						if ( OnSuccessAction != null )
							OnSuccessAction();
						else
							ApplicationController.NavigateBack(IRepairConnectUsernameView.Workspace);
						break;

					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginInvalidUserName:
						IRepairConnectUsernameView.ShowErrorMessage( "The old username is invalid" );
						TaskDialogService.Hide();
						break;

					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginNewUserNameAlreadyExists:
						IRepairConnectUsernameView.ShowErrorMessage( "The new username is already taken" );
						TaskDialogService.Hide();
						break;

					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginNewUserNameCannotNewPasswordOldPassword:
						IRepairConnectUsernameView.ShowErrorMessage( "The new password and old password cannot be the same" );
						TaskDialogService.Hide();
						break;

					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginInvalidUserNamePasswordLength:
						IRepairConnectUsernameView.ShowErrorMessage( "The username and/or password are too short" );
						TaskDialogService.Hide();
						break;

					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginUnknownError:
						IRepairConnectUsernameView.ShowErrorMessage( "Unknown error" );
						TaskDialogService.Hide();
						break;

					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginInvalidPassword:
						IRepairConnectUsernameView.ShowErrorMessage( "The old password is invalid" );
						TaskDialogService.Hide();
						break;

					case RepositoryUpdateLoginStatus.RepositoryUpdateLoginInvalidResponse:
						IRepairConnectUsernameView.ShowErrorMessage( "Invalid response" );
						TaskDialogService.Hide();
						break;
				}
			}
			else
			{
				TaskDialogService.Hide();

				// A WebException is shown as the fixed could-not-connect string; any other
				// exception shows its own Message text.
				if ( ex is WebException )
					IRepairConnectUsernameView.ShowErrorMessage( Strings.RepairConnectCouldNotConnect );
				else
					IRepairConnectUsernameView.ShowErrorMessage( ex.Message );
			}
		}

		private void EstablishAccountThread( object state )
		{
			// The response is assigned only if UpdateUsernamePassword returns, and the exception
			// only if it throws; the completion handler checks the exception first.
			UpdateUserNamePasswordResponse response = null;
			Exception exception = null;

			try
			{
				response = RepairConnectService.UpdateUsernamePassword( oldUsername, oldPassword, newUsername, newPassword );
			}
			catch ( Exception ex )
			{
				exception = ex;
			}

			RootWorkItem.BeginInvoke( ( Action )delegate
			{
				EstablishAccountComplete( response, exception );
			} );
		}

		private void IRepairConnectUsernameView_Activated( object sender, GenericEventArgs<ISmartPart> e )
		{
			// Each activation reloads the stored pair as the old credentials and clears all new
			// fields, discarding values left from an earlier visit.
			IRepairConnectUsernameView.OldUsername = RepairConnectSettings.Username;
			IRepairConnectUsernameView.OldPassword = RepairConnectSettings.Password;
			IRepairConnectUsernameView.NewUsername = null;
			IRepairConnectUsernameView.NewPassword1 = null;
			IRepairConnectUsernameView.NewPassword2 = null;
		}

		private void IRepairConnectUsernameView_Disposed( object sender, EventArgs e )
		{
			RootWorkItem.Items.Remove( this );
		}

		private void IRepairConnectUsernameView_NavigateBack( object sender, EventArgs e )
		{
			ApplicationController.NavigateBack();
		}

		public void IRepairConnectUsernameView_Update( object sender, EventArgs e )
		{
			IRepairConnectUsernameView.ShowErrorMessage( string.Empty );

			// Lengths from 8 to 100 inclusive pass. For example, a 7-character username fails,
			// while 8 or 100 characters pass. A null value fails before Length is read.
			if ( IRepairConnectUsernameView.NewUsername == null || IRepairConnectUsernameView.NewUsername.Length < 8 || IRepairConnectUsernameView.NewUsername.Length > 100 )
			{
				IRepairConnectUsernameView.ShowErrorMessage( string.Format( "Username must be between {0} and {1} characters", 8, 100 ) );
				return;
			}

			if ( IRepairConnectUsernameView.NewPassword1 == null || IRepairConnectUsernameView.NewPassword1.Length < 8 || IRepairConnectUsernameView.NewPassword1.Length > 100 )
			{
				IRepairConnectUsernameView.ShowErrorMessage( string.Format( "Password must be between {0} and {1} characters", 8, 100 ) );
				return;
			}

			// The comparison is ordinal, so it is exact and case-sensitive: "Secret12" and
			// "secret12" do not match.
			if ( string.Compare( IRepairConnectUsernameView.NewPassword1, IRepairConnectUsernameView.NewPassword2, StringComparison.Ordinal ) != 0 )
			{
				IRepairConnectUsernameView.ShowErrorMessage( Strings.PasswordsDoNotMatch );
				return;
			}

			// The busy dialog opens only after all three checks pass; a failed check just returns
			// with its message showing.
			TaskDialogService.Show( "Updating username and password..." );

			// The old pair is taken exactly as the view shows it, without the length checks
			// applied to the new pair.
			oldUsername = IRepairConnectUsernameView.OldUsername;
			oldPassword = IRepairConnectUsernameView.OldPassword;
			newUsername = IRepairConnectUsernameView.NewUsername;
			newPassword = IRepairConnectUsernameView.NewPassword1;

			// No state object is passed; the worker reads the fields set just above.
			ThreadPool.QueueUserWorkItem( EstablishAccountThread );
		}
	}
}
