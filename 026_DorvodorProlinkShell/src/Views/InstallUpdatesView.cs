/*
 * Shows a list of update installers, each with its status, plus a Back button and an Install
 * button, and reports clicks to the rest of the program. ShowInstallers rebuilds the whole list
 * from a set of cab items. UpdateInstaller then refreshes a single row, finding it by the cab item
 * stored in that row's Tag. The Nag, TaskRunning and InstallAllowed state feeds UpdateView, which
 * enables or disables both buttons. When Nag is set, OnActivated starts a one-second timer, and
 * both buttons stay disabled until that timer ticks.
 */
namespace Dorvodor.Prolink.Shell.Views
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using Dorvodor.Prolink.Common;
  using Dorvodor.Prolink.Controls;
  using Strings = Dorvodor.Prolink.Common.Strings;
  using Dorvodor.Prolink.Infrastructure.Entities;
  using Dorvodor.Prolink.Main.Views;
  using Dorvodor.Prolink.Shell.Properties;
  using Dorvodor.IQ.CabSupport;

  public class InstallUpdatesView : ProlinkView, IInstallUpdatesView
  {
    #region Fields (3)

    /// <summary>
    /// Starts true, so no hold applies until OnActivated clears it; the timer tick sets it back to
    /// true.
    /// </summary>
    private bool nagExpired;

    /// <summary>
    /// Gates only the Install button, not Back.
    /// </summary>
    private bool installAllowed;

    /// <summary>
    /// While true, UpdateView disables both buttons.
    /// </summary>
    private bool taskRunning;

    #endregion Fields

    #region Constructors (1)

    public InstallUpdatesView()
    {
      this.InitializeComponent();

      this.nagExpired = true;
      this.pictureBox1.Image = Resources.Warning_Triangle_48x48;

      this.prolinkApplicationList.ItemHeight = 60;
    }

    #endregion Constructors

    #region Methods (9)

    // Public Methods (1) 

    public override void OnActivated()
    {
      // With the timer interval at 1000 ms, activating in nag mode disables both buttons for about
      // one second before they can be used.
      if (this.Nag)
      {
        this.nagExpired = false;
        this.timerUpdateButton.Enabled = true;
        this.UpdateView();
      }

      base.OnActivated();
    }

    // Protected Methods (1) 

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    // Private Methods (4) 

    private ProlinkApplicationListItem GetListItem(ICabItem installer)
    {
      foreach (ProlinkApplicationListItem item in this.prolinkApplicationList.Items)
      {
        // Tag and installer are compared as object references, so UpdateInstaller must receive the
        // same ICabItem instance that ShowInstallers added; with no match the result is null.
        if (item.Tag == installer)
        {
          return item;
        }
      }

      return null;
    }

    private void InitializeComponent()
    {
      this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderVersion = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderRegistrationStatus = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderTriesRemaining = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderLocation = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderProgress = new System.Windows.Forms.ColumnHeader();
      this.prolinkApplicationList = new Dorvodor.Prolink.Controls.ProlinkApplicationList();
      this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
      this.buttonInstall = new Dorvodor.Prolink.Controls.ProlinkButton();
      this.labelTitle = new Dorvodor.Prolink.Controls.ProlinkLabel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.timerUpdateButton = new System.Windows.Forms.Timer();
      this.SuspendLayout();
      //
      // columnHeaderDescription
      //
      this.columnHeaderDescription.Text = "Description";
      this.columnHeaderDescription.Width = 200;
      //
      // columnHeaderVersion
      //
      this.columnHeaderVersion.Text = "Version";
      this.columnHeaderVersion.Width = 120;
      //
      // columnHeaderRegistrationStatus
      //
      this.columnHeaderRegistrationStatus.Text = "Registration";
      this.columnHeaderRegistrationStatus.Width = 100;
      //
      // columnHeaderTriesRemaining
      //
      this.columnHeaderTriesRemaining.Text = "Tries Remaining";
      this.columnHeaderTriesRemaining.Width = 100;
      //
      // columnHeaderLocation
      //
      this.columnHeaderLocation.Text = "Location";
      this.columnHeaderLocation.Width = 300;
      //
      // columnHeaderStatus
      //
      this.columnHeaderStatus.Text = "Status";
      this.columnHeaderStatus.Width = 120;
      //
      // columnHeaderProgress
      //
      this.columnHeaderProgress.Text = "Progress";
      this.columnHeaderProgress.Width = 120;
      //
      // prolinkApplicationList
      //
      this.prolinkApplicationList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.prolinkApplicationList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.prolinkApplicationList.Location = new System.Drawing.Point(60, 100);
      this.prolinkApplicationList.Name = "prolinkApplicationList";
      this.prolinkApplicationList.Size = new System.Drawing.Size(720, 360);
      this.prolinkApplicationList.TabIndex = 0;

      //
      // buttonBack
      //
      this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonBack.Location = new System.Drawing.Point(20, 502);
      this.buttonBack.Name = "buttonBack";
      this.buttonBack.Size = new System.Drawing.Size(48, 48);
      this.buttonBack.TabIndex = 1;
      this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
      //
      // buttonInstall
      //
      this.buttonInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonInstall.Enabled = false;
      this.buttonInstall.Location = new System.Drawing.Point(640, 502);
      this.buttonInstall.Name = "buttonInstall";
      this.buttonInstall.Size = new System.Drawing.Size(140, 48);
      this.buttonInstall.TabIndex = 2;
      this.buttonInstall.Text = "Install";
      this.buttonInstall.Click += new System.EventHandler(this.buttonInstall_Click);
      //
      // labelTitle
      //
      this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
      this.labelTitle.Location = new System.Drawing.Point(94, 36);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(686, 48);
      this.labelTitle.TabIndex = 3;
      this.labelTitle.Text = "The following updates are available at no charge:";
      this.labelTitle.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
      //
      // pictureBox1
      //
      this.pictureBox1.Location = new System.Drawing.Point(40, 36);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(48, 48);
      //
      // timerUpdateButton
      //
      this.timerUpdateButton.Interval = 1000;
      this.timerUpdateButton.Tick += new System.EventHandler(this.timerUpdateButton_Tick);
      //
      // InstallUpdatesView
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.prolinkApplicationList);
      this.Controls.Add(this.buttonBack);
      this.Controls.Add(this.buttonInstall);
      this.Controls.Add(this.labelTitle);
      this.Name = "InstallUpdatesView";
      this.ResumeLayout(false);

    }

    private static void UpdateListItem(ProlinkApplicationListItem item, ICabItem cabItem, string statusText)
    {
      // If either argument is null, the row is left as it was.
      if ((item != null) && (cabItem != null))
      {
        item.CabStatus = cabItem.Status;
        item.Logo = LogoHelper.GetLogo(cabItem.LogoPath, new System.Drawing.Size(48, 48));
        item.Selectable = false;
        item.Tag = cabItem;
        item.TaskText = statusText;
        if (cabItem.ManifestItem != null)
        {
          item.Text = cabItem.ManifestItem.Description;
        }

        // When both sources exist, the manifest version wins because it is assigned last.
        if (cabItem.VehicleApplication != null)
        {
          item.Version = cabItem.VehicleApplication.Version;
        }

        if (cabItem.ManifestItem != null)
        {
          item.Version = cabItem.ManifestItem.Version;
        }

        // A status not listed here leaves TaskType unchanged, which matters when an existing row
        // is refreshed.
        switch (cabItem.Status)
        {
          case CabStatus.Added:
            item.TaskType = ProlinkApplicationListItemTaskType.None;
            break;

          case CabStatus.Downloading:
          case CabStatus.DownLoadPaused:
            // Percentage is transferred over length, truncated: 512 of 2048 gives 25.
            item.ProgressPercent = (int)(((double)cabItem.Transferred / (double)cabItem.Length) * 100);
            item.TaskType = ProlinkApplicationListItemTaskType.Pause;
            break;

          case CabStatus.Downloaded:
            item.TaskType = ProlinkApplicationListItemTaskType.None;
            break;

          case CabStatus.DownLoadFailed:
            item.TaskType = ProlinkApplicationListItemTaskType.Retry;
            break;

          case CabStatus.UnPacked:
            item.TaskType = ProlinkApplicationListItemTaskType.None;
            break;

          case CabStatus.UnPackFailed:
            item.TaskType = ProlinkApplicationListItemTaskType.Retry;
            break;

          case CabStatus.Unpacking:
            item.TaskType = ProlinkApplicationListItemTaskType.Busy;
            break;

          case CabStatus.Downloaded_PAUSE_QUEUED:
            item.TaskType = ProlinkApplicationListItemTaskType.Cancel;
            break;

          case CabStatus.InstallPaused:
            item.TaskType = ProlinkApplicationListItemTaskType.Retry;
            break;

          case CabStatus.Installed:
            item.TaskType = ProlinkApplicationListItemTaskType.None;
            break;

          case CabStatus.Installing:
            item.TaskType = ProlinkApplicationListItemTaskType.Busy;
            break;

          case CabStatus.InstallQueued:
            item.TaskType = ProlinkApplicationListItemTaskType.Cancel;
            break;

          case CabStatus.InstallFailed:
            item.TaskType = ProlinkApplicationListItemTaskType.Retry;
            break;
        }
      }
    }

    private void UpdateView()
    {
      // Example: with no task running, install allowed and the nag timer still pending, both
      // buttons stay disabled until the tick.
      this.buttonBack.Enabled = (!this.taskRunning) && (this.nagExpired);
      this.buttonInstall.Enabled = (!this.taskRunning) && (this.installAllowed) && (this.nagExpired);

      // Nag changes only the label; whether the button is enabled depends on the flags above.
      this.buttonInstall.Text = this.Nag ? Strings.InstallNow : Strings.Install;
    }

    // Event Handlers (3) 

    private void buttonBack_Click(object sender, EventArgs e)
    {
      this.RaiseNavigateBack();
    }

    private void buttonInstall_Click(object sender, EventArgs e)
    {
      // Copying the delegate first means a subscriber removed between the null check and the call
      // cannot cause a null invocation.
      EventHandler handler = this.Install;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }

    private void timerUpdateButton_Tick(object sender, EventArgs e)
    {
      // Stopping the timer first makes the hold end on the first tick rather than repeat every
      // second.
      this.timerUpdateButton.Enabled = false;
      this.nagExpired = true;
      this.UpdateView();
    }

    #endregion Methods

    #region Events (1)

    public event EventHandler Install;

    #endregion Events
    
    #region Private Fields

    private IContainer components;

    private ProlinkApplicationList prolinkApplicationList;
    private System.Windows.Forms.ColumnHeader columnHeaderDescription;
    private System.Windows.Forms.ColumnHeader columnHeaderVersion;
    private System.Windows.Forms.ColumnHeader columnHeaderRegistrationStatus;
    private System.Windows.Forms.ColumnHeader columnHeaderTriesRemaining;
    private System.Windows.Forms.ColumnHeader columnHeaderLocation;
    private System.Windows.Forms.ColumnHeader columnHeaderStatus;
    private System.Windows.Forms.ColumnHeader columnHeaderProgress;
    private ProlinkBackButton buttonBack;
    private ProlinkButton buttonInstall;
    private ProlinkLabel labelTitle;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Timer timerUpdateButton;

    #endregion Private Fields

    #region Public Properties

    public bool InstallAllowed
    {
      get
      {
        return this.installAllowed;
      }

      set
      {
        // The view is refreshed only on an actual change, so setting the same value again costs
        // nothing.
        if (this.installAllowed != value)
        {
          this.installAllowed = value;
          this.UpdateView();
        }
      }
    }

    /// <summary>
    /// Read on activation and by UpdateView; changing it has no visible effect until one of those
    /// runs.
    /// </summary>
    public bool Nag
    {
      get;
      set;
    }

    public bool TaskRunning
    {
      get
      {
        return this.taskRunning;
      }

      set
      {
        if (this.taskRunning != value)
        {
          this.taskRunning = value;
          this.UpdateView();
        }
      }
    }

    #endregion Public Properties

    #region Public Methods

    public void ShowInstallers(IEnumerable<ICabItem> installers)
    {
      // Batching the clear and refill avoids redrawing the list for each row; a null sequence
      // leaves the list empty.
      this.prolinkApplicationList.BeginUpdate();
      this.prolinkApplicationList.Items.Clear();

      if (installers != null)
      {
        foreach (ICabItem installer in installers)
        {
          ProlinkApplicationListItem item = new ProlinkApplicationListItem();

          // New rows start with no status text; UpdateInstaller supplies status text later.
          UpdateListItem(item, installer, null);
          this.prolinkApplicationList.Items.Add(item);
        }
      }

      this.prolinkApplicationList.EndUpdate();
    }

    public void UpdateInstaller(ICabItem installer, string statusText)
    {
      // Installers not currently shown in the list are ignored.
      ProlinkApplicationListItem item = this.GetListItem(installer);
      if (item != null)
      {
        UpdateListItem(item, installer, statusText);
      }
    }

    #endregion Public Methods

  }
}
