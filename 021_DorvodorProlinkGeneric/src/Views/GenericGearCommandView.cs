/*
 * Drives a gear-command test screen built from nine fixed buttons and a parameter list. Only the
 * first NumGearsSupported buttons are centred and labelled; the rest are hidden. A click parses
 * the button's text as the gear number, greys that button, disables every supported button and
 * raises NewGear with the number. Each list row carries its datapoint in Tag, so value updates and
 * subscription lists can be matched back to rows. Scroll start and end raise the unsubscribe and
 * subscribe events in turn. NumGearsSupported should be set before PositionGearBtns and
 * SetGearLabel are called, because both read it or rely on it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using System.Drawing;

namespace Dorvodor.Prolink.Generic.Views
{
    /// <summary>
    /// Control for the Special Test screen
    /// </summary>
    /// <history>
    /// Date Who Description
    /// 12/16/2011 Creation
    /// </history>
    public partial class GenericGearCommandView : Ultra.Plugin.Base.Views.GenericView, IGearCommandView
    {

        //Event to notify the presenter to subscribe to datapoint values
        public event EventHandler SubscribeAssociatedDataPoints;

        //Event to notify the presenter to unsubscribe to datapoint values
        public event EventHandler UnsubscribeAssociatedDatapoints;

        //Event to notify the presenter of the selected gear
        public event EventHandler<GenericEventArgs<int>> NewGear;

        private int numGearsSupported = 0;
        public int gearselected;
        private int gearcommanded = 1;
        public int currentgear = 1;
        /// <summary>
        /// Index i holds the button for gear i + 1; gear numbers passed to the public methods are
        /// 1-based.
        /// </summary>
        private Button[] GearButtons;

        /// <summary>
        /// Horizontal gap in pixels between adjacent buttons, used by PositionGearBtns together
        /// with the fixed 60-pixel button width.
        /// </summary>
        private const int m_nSplit = 30;
        private const int m_nLocationY = 70;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public GenericGearCommandView()
        {
            InitializeComponent();
            buttonStartTest.Visible = false;

            // Filled after InitializeComponent so the designer buttons exist; this order is what
            // maps gear numbers to buttons.
            GearButtons = new Button[9];
            GearButtons[0] = GearBtn1;
            GearButtons[1] = GearBtn2;
            GearButtons[2] = GearBtn3;
            GearButtons[3] = GearBtn4;
            GearButtons[4] = GearBtn5;
            GearButtons[5] = GearBtn6;
            GearButtons[6] = GearBtn7;
            GearButtons[7] = GearBtn8;
            GearButtons[8] = GearBtn9;
        }

        public int GearSelected
        {
            get { return this.gearselected; }
            set { gearselected = value; }
        }

        public int GearCommanded
        {
            get { return gearcommanded; }
            set { gearcommanded = value; }
        }
        public int CurrentGear
        {
            get { return currentgear; }
            set { currentgear = value; }
        }

        public int NumGearsSupported
        {
            get { return numGearsSupported; }
            set { numGearsSupported = value; }
        }

        public string ProgressLabel
        {
            get { return String.Empty; }
            set { }
        }

        /// <summary>
        /// Gear 0 or below is ignored; gears 1 to 9 map to GearButtons[0] to GearButtons[8].
        /// </summary>
        public void EnableDisableGears( int gearnum, bool val)
        {
            if (gearnum > 0)
            {
                GearButtons[gearnum - 1].Enabled = val;
            }

        }     

        public void PositionGearBtns()
        {
            // Calculate position of each of the buttons.

            // Buttons are 60 pixels each with 30 pixel of split between buttons.
            int btnWidth = (60 * numGearsSupported) + (m_nSplit * (numGearsSupported - 1));
            // Centres the row in an 800-pixel width: with 5 gears, btnWidth is 5*60 + 4*30 = 420,
            // X is (800 - 420) / 2 = 190, and buttons land at x 190, 280, 370, 460 and 550.
            int X = (800 - btnWidth) / 2;
            int spacing = 60 + m_nSplit;

            // start moving buttons from the left to right...
            for (int i = 0; i < numGearsSupported; i++)
            {
                GearButtons[i].Location = new Point(X, m_nLocationY);
                X += spacing;
            }

            // We only want to show the gear commandable buttons
            for (int i = numGearsSupported; i < 9; i++)
            {
                // Nothing in this class sets Visible back to true, so buttons hidden here stay
                // hidden.
                GearButtons[i].Visible = false;
            }
                        
        }

        /// <summary>
        /// Writes "1" to "index" on the first index buttons; the click handler parses this text as
        /// the gear number, and unlabelled buttons keep the designer text "x".
        /// </summary>
        public void SetGearLabel(int index)
        {
            for( int i=0; i< index; i++)
            {
               GearButtons[i].Text = (i + 1).ToString();
            }

        }

        /// <summary>
        /// Gear 0 or below is ignored. Refresh repaints the button at once, without waiting for the
        /// next paint cycle.
        /// </summary>
        public void DisplayGearColor(int gear, Color BackColor, Color ForeColor)
        {
            if (gear > 0)
            {
                GearButtons[gear - 1].BackColor = BackColor;
                GearButtons[gear - 1].ForeColor = ForeColor;
                GearButtons[gear - 1].Refresh();
            }
        }


        /// <summary>
        /// Add a selected datapoints to the parameters list
        /// </summary>
        /// <param name="datapoint"></param>
        /// <history>
        /// Date Who Description
        /// 12/16/2011 Creation
        /// </history>
        public void ShowParameters(Datapoint datapoint)
        {
            // The datapoint is kept in Tag so UpdateDatapointValues and GetDatapointsToSubscribe
            // can map rows back to datapoints.
            var listitem = new ProlinkListItem(datapoint.LongDescription) { ShowSeparator = true, Tag = datapoint };
            var listsubitem = new ProlinkListSubItem { Text = datapoint.ValueWithUnit };
            listitem.SubItems.Add(listsubitem);
            AssociatedParameters.Items.Add(listitem);
        }

        public void UpdateDatapointValues(Datapoint datapoint)
        {
            // Only rows from TopIndex to BottomIndex inclusive are checked, so a value for a row
            // that is off screen is not written. Rows are matched by datapoint Id.
            int start = this.AssociatedParameters.TopIndex;
            int stop = this.AssociatedParameters.BottomIndex;
            for (int i = start; i <= stop; i++)
            {
                var listitem = AssociatedParameters.Items[i] as ProlinkListItem;
                var dp = listitem.Tag as Datapoint;

                if (dp.Id == datapoint.Id)
                {
                    listitem.SubItems[1].Text = datapoint.ValueWithUnit;
                }
            }
        }

        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            var datapointList = new List<Datapoint>();
            // An empty list returns an empty result without reading TopIndex or BottomIndex.
            if (AssociatedParameters.Items.Count > 0)
            {
                int start = this.AssociatedParameters.TopIndex;
                int stop = this.AssociatedParameters.BottomIndex;
                for (int i = start; i <= stop; i++)
                {
                    datapointList.Add(AssociatedParameters.Items[i].Tag as Datapoint);
                }
            }

            return datapointList;
        }


        private void AssociatedParameters_VerticalScrollEnded(object sender, System.EventArgs e)
        {
            // Paired with the scroll-start handler: the presenter is asked to subscribe again once
            // scrolling stops, presumably using GetDatapointsToSubscribe for the newly visible
            // rows.
            SubscribeAssociatedDataPoints(this, e);
        }

        private void AssociatedParameters_VerticalScrollStarted(object sender, System.EventArgs e)
        {
            UnsubscribeAssociatedDatapoints(this, e);
        }

        private void GearBtn_Click(object sender, EventArgs e)
        {
            Control ctrl = (sender as Control);
            this.GearSelected = Int32.Parse(ctrl.Text);
            this.DisplayGearColor(this.GearSelected, Color.Gray, Color.Black);

            // Disables all supported buttons, including the one clicked, so no second gear can be
            // picked until something re-enables them through EnableDisableGears.
            for (int i = 1; i <= numGearsSupported; ++i)
            {
                EnableDisableGears(i, false);
            }

            // Send off event result.
            if (this.NewGear != null)
            {
                // NewGear is raised only when a handler is attached; it carries the parsed gear
                // number.
                NewGear(this, new GenericEventArgs<int>(this.GearSelected));
            }
        }

        #region Info

        private void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }

        #endregion
    }
}
