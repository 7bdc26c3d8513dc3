/*
 * Lets the user identify a vehicle either by typing a VIN or by choosing year, make, model and
 * engine from chained combo boxes. Each combo's SelectedIndexChanged re-runs UpdateView and raises
 * a matching event carrying the chosen SDK object. Outside code answers by calling the Display
 * methods to fill the next list. UpdateView shows the controls for the current lookup type,
 * decides whether Go is enabled, and asks the nearest IButtonSupporter up the parent chain to
 * refresh its buttons. The updating flags keep a data-source swap from being reported as a user
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
	/// <summary>
	/// This view displays all the controls necessary for the RepairConnect
	/// Lookup View.
	/// </summary>
  public class RepairConnectLookupView : ProlinkView, IButtonSupport, IRepairConnectLookupView
  {
    #region Fields

    private System.ComponentModel.IContainer components;
    private Dorvodor.Prolink.Controls.ProlinkComboBox prolinkComboBoxYears;
    private System.Windows.Forms.Label labelYear;
    private System.Windows.Forms.Label labelMake;
    private Dorvodor.Prolink.Controls.ProlinkComboBox prolinkComboBoxMakes;
    private System.Windows.Forms.Label labelModel;
    private Dorvodor.Prolink.Controls.ProlinkComboBox prolinkComboBoxModels;
    private System.Windows.Forms.Label labelEcm;
    private Dorvodor.Prolink.Controls.ProlinkComboBox prolinkComboBoxEcms;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label labelLookupInstructions;
    private Dorvodor.Prolink.Controls.ProlinkComboBox prolinkComboBoxLookupTypes;
    private System.Windows.Forms.Label labelVin;
    private Dorvodor.Prolink.Controls.ProlinkTextBox prolinkTextBoxVin;
    private System.Windows.Forms.Label labelError;

    /// <summary>
    /// Each flag is true only while its Display method replaces that combo's data source, so the
    /// SelectedIndexChanged raised by the rebind returns before firing a selection event.
    /// </summary>
    private bool updatingEcmsDataSource;
    private bool updatingMakesDataSource;
    private bool updatingModelsDataSource;
    private bool updatingYearsDataSource;

    #endregion Fields

    #region Events

    /// <summary>
    /// Raised by the Go button through OnButton1Clicked, with EventArgs.Empty.
    /// </summary>
    public event EventHandler Lookup;

    public event EventHandler LookupTypeSelected;

    /// <summary>
    /// EcmSelected, MakeSelected, ModelSelected and YearSelected are declared as plain EventHandler
    /// but are raised with a GenericEventArgs holding the chosen SDK object, so handlers must cast
    /// the args to read it.
    /// </summary>
    public event EventHandler EcmSelected;

    public event EventHandler MakeSelected;

    public event EventHandler ModelSelected;

    public event EventHandler YearSelected;
    
    #endregion Events

    #region Properties

    public string ErrorMessage
    {
      get { return this.labelError.Text; }
      set { this.labelError.Text = value; }
    }

    /// <summary>
    /// Returns the selected item's text, or null when nothing is selected; UpdateView compares this
    /// against Strings.VehicleInformation and the literal "VIN".
    /// </summary>
    public string LookupType
    {
      get
      {
        if (null != this.prolinkComboBoxLookupTypes.SelectedItem)
        {
          return this.prolinkComboBoxLookupTypes.SelectedItem.Text;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// The Tag is cast with as, so this returns null both when nothing is selected and when the Tag
    /// holds another type; Make, Model and Year follow the same rule.
    /// </summary>
    public Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm Ecm
    {
      get
      {
        if (null != this.prolinkComboBoxEcms.SelectedItem)
        {
          return this.prolinkComboBoxEcms.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm;
        }
        else
        {
          return null;
        }
      }
    }

    public Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make Make
    {
      get
      {
        if (null != this.prolinkComboBoxMakes.SelectedItem)
        {
          return this.prolinkComboBoxMakes.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make;
        }
        else
        {
          return null;
        }
      }
    }

    public Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model Model
    {
      get
      {
        if (null != this.prolinkComboBoxModels.SelectedItem)
        {
          return this.prolinkComboBoxModels.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model;
        }
        else
        {
          return null;
        }
      }
    }

    public Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Year Year
    {
      get
      {
        if (null != this.prolinkComboBoxYears.SelectedItem)
        {
          return this.prolinkComboBoxYears.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Year;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// The text box caps input at 17 characters, and setting this property fires TextChanged, which
    /// re-runs UpdateView.
    /// </summary>
    public string Vin
    {
      get
      {
        return this.prolinkTextBoxVin.Text;
      }
      set
      {
        this.prolinkTextBoxVin.Text = value;
      }
    }

    #endregion Properties

    #region Constructor and Component Setup

    public RepairConnectLookupView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Removes the view from RootWorkItem.SmartParts only on an explicit dispose, before the
    /// designer components and the base are released.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Unregister from the IoC container
        RootWorkItem.SmartParts.Remove(this);
      }

      if (disposing && (null != this.components))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// The VIN label and box sit between the year and make rows, so they overlap the vehicle
    /// fields; UpdateView keeps only one group visible at a time.
    /// </summary>
    private void InitializeComponent()
    {
      this.prolinkComboBoxYears = new Dorvodor.Prolink.Controls.ProlinkComboBox();
      this.labelYear = new System.Windows.Forms.Label();
      this.labelMake = new System.Windows.Forms.Label();
      this.prolinkComboBoxMakes = new Dorvodor.Prolink.Controls.ProlinkComboBox();
      this.labelModel = new System.Windows.Forms.Label();
      this.prolinkComboBoxModels = new Dorvodor.Prolink.Controls.ProlinkComboBox();
      this.labelEcm = new System.Windows.Forms.Label();
      this.prolinkComboBoxEcms = new Dorvodor.Prolink.Controls.ProlinkComboBox();
      this.labelTitle = new System.Windows.Forms.Label();
      this.labelLookupInstructions = new System.Windows.Forms.Label();
      this.prolinkComboBoxLookupTypes = new Dorvodor.Prolink.Controls.ProlinkComboBox();
      this.labelVin = new System.Windows.Forms.Label();
      this.prolinkTextBoxVin = new Dorvodor.Prolink.Controls.ProlinkTextBox();
      this.labelError = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // prolinkComboBoxYears
      // 
      this.prolinkComboBoxYears.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.prolinkComboBoxYears.Location = new System.Drawing.Point(210, 127);
      this.prolinkComboBoxYears.Name = "prolinkComboBoxYears";
      this.prolinkComboBoxYears.Size = new System.Drawing.Size(393, 25);
      this.prolinkComboBoxYears.TabIndex = 1;
      this.prolinkComboBoxYears.SelectedIndexChanged += new System.EventHandler(this.prolinkComboBoxYears_SelectedIndexChanged);
      // 
      // labelYear
      // 
      this.labelYear.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelYear.Location = new System.Drawing.Point(20, 128);
      this.labelYear.Name = "labelYear";
      this.labelYear.Size = new System.Drawing.Size(184, 25);
      this.labelYear.Text = "Vehicle Year:";
      this.labelYear.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelMake
      // 
      this.labelMake.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelMake.Location = new System.Drawing.Point(20, 167);
      this.labelMake.Name = "labelMake";
      this.labelMake.Size = new System.Drawing.Size(184, 25);
      this.labelMake.Text = "Vehicle Make:";
      this.labelMake.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // prolinkComboBoxMakes
      // 
      this.prolinkComboBoxMakes.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.prolinkComboBoxMakes.Location = new System.Drawing.Point(210, 166);
      this.prolinkComboBoxMakes.Name = "prolinkComboBoxMakes";
      this.prolinkComboBoxMakes.Size = new System.Drawing.Size(393, 25);
      this.prolinkComboBoxMakes.TabIndex = 2;
      this.prolinkComboBoxMakes.SelectedIndexChanged += new System.EventHandler(this.prolinkComboBoxMakes_SelectedIndexChanged);
      // 
      // labelModel
      // 
      this.labelModel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelModel.Location = new System.Drawing.Point(20, 206);
      this.labelModel.Name = "labelModel";
      this.labelModel.Size = new System.Drawing.Size(184, 25);
      this.labelModel.Text = "Vehicle Model:";
      this.labelModel.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // prolinkComboBoxModels
      // 
      this.prolinkComboBoxModels.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.prolinkComboBoxModels.Location = new System.Drawing.Point(210, 205);
      this.prolinkComboBoxModels.Name = "prolinkComboBoxModels";
      this.prolinkComboBoxModels.Size = new System.Drawing.Size(393, 25);
      this.prolinkComboBoxModels.TabIndex = 3;
      this.prolinkComboBoxModels.SelectedIndexChanged += new System.EventHandler(this.prolinkComboBoxModels_SelectedIndexChanged);
      // 
      // labelEcm
      // 
      this.labelEcm.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelEcm.Location = new System.Drawing.Point(20, 245);
      this.labelEcm.Name = "labelEcm";
      this.labelEcm.Size = new System.Drawing.Size(184, 25);
      this.labelEcm.Text = "Engine:";
      this.labelEcm.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // prolinkComboBoxEcms
      // 
      this.prolinkComboBoxEcms.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.prolinkComboBoxEcms.Location = new System.Drawing.Point(210, 244);
      this.prolinkComboBoxEcms.Name = "prolinkComboBoxEcms";
      this.prolinkComboBoxEcms.Size = new System.Drawing.Size(393, 25);
      this.prolinkComboBoxEcms.TabIndex = 4;
      this.prolinkComboBoxEcms.SelectedIndexChanged += new System.EventHandler(this.prolinkComboBoxEcms_SelectedIndexChanged);
      // 
      // labelTitle
      // 
      this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelTitle.Location = new System.Drawing.Point(20, 20);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(660, 40);
      this.labelTitle.Text = "PRO-LINK® Repair-Connect could not automatically determine the vehicle\'s specific" +
          "ations.";
      // 
      // labelLookupInstructions
      // 
      this.labelLookupInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelLookupInstructions.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelLookupInstructions.Location = new System.Drawing.Point(20, 72);
      this.labelLookupInstructions.Name = "labelLookupInstructions";
      this.labelLookupInstructions.Size = new System.Drawing.Size(342, 25);
      this.labelLookupInstructions.Text = "Please enter the VIN or Vehicle Information:";
      this.labelLookupInstructions.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // prolinkComboBoxLookupTypes
      // 
      this.prolinkComboBoxLookupTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.prolinkComboBoxLookupTypes.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.prolinkComboBoxLookupTypes.Location = new System.Drawing.Point(368, 71);
      this.prolinkComboBoxLookupTypes.Name = "prolinkComboBoxLookupTypes";
      this.prolinkComboBoxLookupTypes.Size = new System.Drawing.Size(216, 25);
      this.prolinkComboBoxLookupTypes.TabIndex = 0;
      this.prolinkComboBoxLookupTypes.SelectedIndexChanged += new System.EventHandler(this.prolinkComboBoxLookupTypes_SelectedIndexChanged);
      // 
      // labelVin
      // 
      this.labelVin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelVin.Location = new System.Drawing.Point(20, 147);
      this.labelVin.Name = "labelVin";
      this.labelVin.Size = new System.Drawing.Size(184, 20);
      this.labelVin.Text = "VIN:";
      this.labelVin.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // prolinkTextBoxVin
      // 
      this.prolinkTextBoxVin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.prolinkTextBoxVin.Location = new System.Drawing.Point(210, 144);
      this.prolinkTextBoxVin.MaxLength = 17;
      this.prolinkTextBoxVin.Name = "prolinkTextBoxVin";
      this.prolinkTextBoxVin.Size = new System.Drawing.Size(286, 26);
      this.prolinkTextBoxVin.TabIndex = 21;
      this.prolinkTextBoxVin.TextChanged += new System.EventHandler(this.prolinkTextBoxVin_TextChanged);
      // 
      // labelError
      // 
      this.labelError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelError.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
      this.labelError.ForeColor = System.Drawing.Color.Red;
      this.labelError.Location = new System.Drawing.Point(20, 340);
      this.labelError.Name = "labelError";
      this.labelError.Size = new System.Drawing.Size(660, 40);
      this.labelError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // RepairConnectLookupView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.labelError);
      this.Controls.Add(this.prolinkTextBoxVin);
      this.Controls.Add(this.labelVin);
      this.Controls.Add(this.prolinkComboBoxLookupTypes);
      this.Controls.Add(this.labelLookupInstructions);
      this.Controls.Add(this.labelTitle);
      this.Controls.Add(this.labelEcm);
      this.Controls.Add(this.prolinkComboBoxEcms);
      this.Controls.Add(this.labelModel);
      this.Controls.Add(this.prolinkComboBoxModels);
      this.Controls.Add(this.labelMake);
      this.Controls.Add(this.prolinkComboBoxMakes);
      this.Controls.Add(this.labelYear);
      this.Controls.Add(this.prolinkComboBoxYears);
      this.Name = "RepairConnectLookupView";
      this.Size = new System.Drawing.Size(700, 400);
      this.ResumeLayout(false);
    }

    #endregion Constructor and Component Setup

    #region Event Handlers

    /// <summary>
    /// UpdateView runs before the base activation so the controls and Go state are correct when the
    /// view is shown.
    /// </summary>
    public override void OnActivated()
    {
      UpdateView();
      base.OnActivated();
    }

    private void OnButton1Clicked()
    {
      // Copying the delegate to a local keeps an unsubscribe between the null check and the call
      // from causing a null invocation.
      var lookup = this.Lookup;
      if (null != lookup)
      {
        lookup(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Tests the given control first, then climbs Parent one level per call; returns the first
    /// IButtonSupporter found, or null once the top of the hierarchy is passed.
    /// </summary>
    private static IButtonSupporter FindButtonSupporter(Control control)
    {
      if (null == control)
      {
        // No ButtonSupporter Found
        return null;
      }

      IButtonSupporter buttonSupporter = control as IButtonSupporter;
      if (null != buttonSupporter)
      {
        return buttonSupporter;
      }

      // Recursive call to continue searching up the
      // parrent control hierarchy
      return FindButtonSupporter(control.Parent);
    }

    private void UpdateView()
    {
      // When no lookup type is selected, LookupType is null, both flags are false, every input is
      // hidden and Go stays disabled.
      bool isVehicleInformation = this.LookupType == Strings.VehicleInformation;
      bool isVin = this.LookupType == "VIN";
      this.labelYear.Visible = isVehicleInformation;
      this.labelMake.Visible = isVehicleInformation;
      this.labelModel.Visible = isVehicleInformation;
      this.labelEcm.Visible = isVehicleInformation;
      this.prolinkComboBoxYears.Visible = isVehicleInformation;
      this.prolinkComboBoxMakes.Visible = isVehicleInformation;
      this.prolinkComboBoxModels.Visible = isVehicleInformation;
      this.prolinkComboBoxEcms.Visible = isVehicleInformation;
      this.labelVin.Visible = isVin;
      this.prolinkTextBoxVin.Visible = isVin;

      this.Button1Enabled = false;
      if (isVehicleInformation)
      {
        // Index 0 is never counted as a choice, matching the selection handlers; with two entries,
        // picking index 1 enables Go and index 0 disables it.
        this.Button1Enabled = this.prolinkComboBoxEcms.SelectedIndex > 0;
        // The on-screen keyboard is hidden in vehicle-information mode, where only combo boxes are
        // visible.
        Keyboard.Hide();
      }
      else if (isVin)
      {
        // Go enables only at exactly 17 characters, so a 16-character VIN leaves it disabled.
        this.Button1Enabled = this.prolinkTextBoxVin.TextLength == 17;
      }

      // Button1Enabled is only a property, so the host must be told to read it again for the
      // button to change.
      IButtonSupporter buttonSupporter = FindButtonSupporter(this);
      if (null != buttonSupporter)
      {
        buttonSupporter.UpdateButtons();
      }
    }

    private void prolinkComboBoxLookupTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The view is updated before listeners run, so the right controls are already visible when
      // they respond.
      UpdateView();
      var lookupTypeSelected = this.LookupTypeSelected;
      if (null != lookupTypeSelected)
      {
        lookupTypeSelected(this, EventArgs.Empty); 
      }
    }

    private void prolinkComboBoxEcms_SelectedIndexChanged(object sender, EventArgs e)
    {
      // UpdateView runs even for suppressed changes, so Go tracks the data-source swap; the event
      // is skipped while rebinding, with no selection, or at index 0.
      UpdateView();
      if (this.updatingEcmsDataSource || null == this.prolinkComboBoxEcms.SelectedItem || this.prolinkComboBoxEcms.SelectedIndex == 0)
      {
        return;
      }

      var selectedEcm = this.prolinkComboBoxEcms.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm;
      var ecmSelected = this.EcmSelected;
      if (null != ecmSelected)
      {
        ecmSelected(this, new GenericEventArgs<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm>(selectedEcm));
      }
    }

    private void prolinkComboBoxMakes_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Same pattern as the engine handler: refresh first, then raise MakeSelected only for a real
      // choice past index 0.
      UpdateView();
      if (this.updatingMakesDataSource || null == this.prolinkComboBoxMakes.SelectedItem || this.prolinkComboBoxMakes.SelectedIndex == 0)
      {
        return;
      }

      var selectedMake = this.prolinkComboBoxMakes.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make;
      var makeSelected = this.MakeSelected;
      if (null != makeSelected)
      {
        makeSelected(this, new GenericEventArgs<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make>(selectedMake));
      }
    }

    private void prolinkComboBoxModels_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Same pattern: refresh first, then raise ModelSelected only for a real choice past index 0.
      UpdateView();
      if (this.updatingModelsDataSource || null == this.prolinkComboBoxModels.SelectedItem || this.prolinkComboBoxModels.SelectedIndex == 0)
      {
        return;
      }

      var selectedModel = this.prolinkComboBoxModels.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model;
      var modelSelected = this.ModelSelected;
      if (null != modelSelected)
      {
        modelSelected(this, new GenericEventArgs<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model>(selectedModel));
      }
    }

    private void prolinkComboBoxYears_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Same pattern: refresh first, then raise YearSelected only for a real choice past index 0.
      UpdateView();
      if (this.updatingYearsDataSource || null == this.prolinkComboBoxYears.SelectedItem || this.prolinkComboBoxYears.SelectedIndex == 0)
      {
        return;
      }

      var selectedYear = this.prolinkComboBoxYears.SelectedItem.Tag as Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Year;
      var yearSelected = this.YearSelected;
      if (null != yearSelected)
      {
        yearSelected(this, new GenericEventArgs<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Year>(selectedYear));
      }
    }

    private void prolinkTextBoxVin_TextChanged(object sender, EventArgs e)
    {
      // Re-evaluates the 17-character rule on every keystroke.
      UpdateView();
    }
    #endregion Event Handlers

    #region IRepairConnectLookupView

    public void DisplayLookupTypes(IEnumerable<string> lookupTypes)
    {
      // Clearing to null first forces a full rebind even when the same sequence is passed again.
      // No updating flag is set here, so a selection change during the rebind reaches the
      // lookup-type handler and raises LookupTypeSelected.
      this.prolinkComboBoxLookupTypes.DataSource = null;
      this.prolinkComboBoxLookupTypes.DataSource = lookupTypes;
    }

    public void DisplayYears(IEnumerable<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Year> years)
    {
      // The flag brackets the null and rebind steps so neither reports a year selection;
      // DisplayMember is set after binding so items show their Name.
      this.updatingYearsDataSource = true;
      this.prolinkComboBoxYears.DataSource = null;
      this.prolinkComboBoxYears.DataSource = years;
      this.prolinkComboBoxYears.DisplayMember = "Name";
      this.updatingYearsDataSource = false;
    }

    public void DisplayMakes(IEnumerable<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make> makes)
    {
      // Same bracketing as DisplayYears, for the make list.
      this.updatingMakesDataSource = true;
      this.prolinkComboBoxMakes.DataSource = null;
      this.prolinkComboBoxMakes.DataSource = makes;
      this.prolinkComboBoxMakes.DisplayMember = "Name";
      this.updatingMakesDataSource = false;
    }

    public void DisplayModels(IEnumerable<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model> models)
    {
      // Same bracketing as DisplayYears, for the model list.
      this.updatingModelsDataSource = true;
      this.prolinkComboBoxModels.DataSource = null;
      this.prolinkComboBoxModels.DataSource = models;
      this.prolinkComboBoxModels.DisplayMember = "Name";
      this.updatingModelsDataSource = false;
    }

    public void DisplayEcms(IEnumerable<Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Ecm> ecms)
    {
      // Same bracketing as DisplayYears; after this call Go stays disabled until a non-zero engine
      // entry is picked.
      this.updatingEcmsDataSource = true;
      this.prolinkComboBoxEcms.DataSource = null;
      this.prolinkComboBoxEcms.DataSource = ecms;
      this.prolinkComboBoxEcms.DisplayMember = "Name";
      this.updatingEcmsDataSource = false;
    }
    #endregion IRepairConnectLookupView

    #region IButtonSupport

    /// <summary>
    /// Only Button1 is offered: the back button is hidden, and Button2 has no action, no text and
    /// is always disabled.
    /// </summary>
    public bool BackButtonVisible { get { return false; } }

    public Action Button1Action { get { return OnButton1Clicked; } }
    /// <summary>
    /// Written only by UpdateView, which resets it to false before applying the rule for the
    /// current lookup type.
    /// </summary>
    public bool Button1Enabled { get; private set; }
    public string Button1Text { get { return Strings.Go; } }

    public Action Button2Action { get { return null; } }
    public bool Button2Enabled { get { return false; } }
    public string Button2Text { get { return null; } }

    #endregion IButtonSupport
  }
}
