/*
 * Shows an action-required notice whose two buttons raise CreateNewAccount or RemindMeLater to any
 * subscriber; the constructor colors the heading red after the designer layout is built.
 */
using System;
using System.Windows.Forms;

using Dorvodor.CE.Drawing;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
	public partial class MigrateToUrsView : ProlinkView, IMigrateToUrsView
	{
		public event EventHandler CreateNewAccount;
		public event EventHandler RemindMeLater;
		
		public MigrateToUrsView()
		{
			InitializeComponent();

			labelActionRequired.ForeColor = ProlinkColors.Red;
		}

		private void buttonRemindMeLater_Click(object sender, EventArgs e)
		{
			// With no handler attached, the click does nothing.
			if (RemindMeLater != null)
			{
				RemindMeLater(this, EventArgs.Empty);
			}
		}

		private void buttonCreateNewAccount_Click(object sender, EventArgs e)
		{
			if (CreateNewAccount != null)
			{
				CreateNewAccount(this, EventArgs.Empty);
			}
		}
		
	}
}
