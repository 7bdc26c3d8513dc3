/*
 * Tracks a loaner device's usage period. The last refresh time is kept in a settings file, and the
 * period runs out 20 days after that time. The constructor loads the file and brings it in line
 * with the product's loaner flag, creating it for a loaner and deleting it otherwise. Start and
 * Stop add and remove a handler for clock updates, which shifts the stored refresh time by the
 * tracker's offset. Changed fires whenever the file is created, deleted or renewed.
 */
using System;
using System.IO;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Infrastructure.ExtensionMethods;

namespace Dorvodor.Prolink.Main.Services
{
	public class LoanerService : ILoanerService
	{
		private const int LoanerTimeout = 20;
		private const string FileName = @"\FlashFx Disk\Dorvodor\Device\Data\Loaner.dat";

		private ILoanerSettings settings;
		private bool started = false;

		public LoanerService()
		{
			settings = new LoanerSettings( FileName );

			if ( settings.Loaner == null )
			{
				settings.Loaner = new Loaner();
			}

			UpdateLoanerFile();
		}

		private void DateTimeTracker_DateTimeUpdated( object sender, EventArgs e )
		{
			// Nothing happens when the file is absent or LastRefresh is still MinValue, so an
			// unset time is never shifted.
			if ( File.Exists( FileName ) && settings.Loaner.LastRefresh != DateTime.MinValue )
			{
				try
				{
					settings.Loaner.LastRefresh = settings.Loaner.LastRefresh.Add( DateTimeTracker.Instance.Offset );
				}
				catch ( ArgumentOutOfRangeException )
				{
					// An offset that would move the time outside the DateTime range resets it to
					// MinValue instead.
					settings.Loaner.LastRefresh = DateTime.MinValue;
				}
				settings.Save();
			}
		}

		private void UpdateLoanerFile()
		{
			if ( IsLoaner )
			{
				if ( !File.Exists( FileName ) )
				{
					settings.Loaner = new Loaner();
					settings.Save();
					OnChanged();
				}
			}
			else
			{
				if ( File.Exists( FileName ) )
				{
					File.Delete( FileName );
					settings.Loaner = new Loaner();
					OnChanged();
				}
			}
		}

		private event EventHandler changed;
		public event EventHandler Changed
		{
			add { changed += value; }
			remove { changed -= value; }
		}

		private void OnChanged()
		{
			if (changed != null)
				changed( this, EventArgs.Empty );
		}

		public DateTime ExpirationDate
		{
			// With LastRefresh at MinValue, this gives MinValue plus 20 days.
			get { return settings.Loaner.LastRefresh.AddDays( LoanerTimeout ); }
		}

		public bool IsExpired
		{
			get { return DaysRemaining <= 0; }
		}

		public bool IsLoaner
		{
			get { return ProductBitsHelper.IsLoaner; }
		}

		public int DaysRemaining
		{
			// Whole elapsed days are subtracted from 20 and the result is clamped at zero. For
			// example, 5 days 23 hours ago gives 15, and 25 days ago gives 0.
			get { return Math.Max( LoanerTimeout - DateTime.Now.Subtract( settings.Loaner.LastRefresh ).Days, 0 ); }
		}

		public void RenewTimeoutPeriod()
		{
			// Renewal stamps the current local time, saves it and raises Changed.
			settings.Loaner.LastRefresh = DateTime.Now;
			settings.Save();
			OnChanged();
		}

		public void Start()
		{
			// The flag keeps repeated Start calls from adding the handler twice, and keeps Stop
			// from removing a handler that was never added.
			if ( !started )
			{
				started = true;
				DateTimeTracker.Instance.DateTimeUpdated += DateTimeTracker_DateTimeUpdated;
			}
		}

		public void Stop()
		{
			if ( started )
			{
				started = false;
				DateTimeTracker.Instance.DateTimeUpdated -= DateTimeTracker_DateTimeUpdated;
			}
		}
	}
}
