/*
 * Shows compression-test results per cylinder as a closed line graph, keeps up to ten earlier
 * sweeps as gray archive plots, and for some test types offers a row of buttons for cutting one
 * cylinder. UpdateGraphAttributes has to run first: it stores the cylinder count and, for
 * QUICKCHECK, ABSOLUTE and AUGMENTED, builds the buttons that CutCylinder and the button setters
 * then act on. Each UpdateGraphData call moves the live series into the next archive slot of a
 * ring before plotting the new values. Cylinder button clicks go through the start-test override,
 * which passes the chosen cylinder, or -1 to undo a cut, to the base view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Dorvodor.Presenter.Plugin.Base.Presenters;
using Dorvodor.Ultra.Plugin.Base.Views;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Generic.Model;
using Dorvodor.IQ.Graph;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Generic.Views
{
    public partial class GenericRelativeCompressionView : GenericView, IRelativeCompressionView
    {
        #region Class Fields

        /// <summary>
        /// Buttons in creation order, so index i matches the i-th firing-order entry, while each
        /// Tag holds the zero-based physical cylinder.
        /// </summary>
        private List<Button> CylinderButtons = new List<Button>();

        /// <summary>
        /// Ring of gray plots for earlier sweeps; lastSeries is the slot the next archived sweep
        /// goes into, starting at 1 and wrapping from 9 back to 0.
        /// </summary>
        private Plot[] archivePlots;
        private int lastSeries = 1;

        /// <summary>
        /// Set by UpdateGraphAttributes; it bounds the button loops and becomes the X axis maximum.
        /// </summary>
        private int numCylinders;

        /// <summary>
        /// Zero-based physical cylinder currently shown as cut, -1 for none; the click handler
        /// compares against it to toggle a cut off.
        /// </summary>
        private int cutCylinder = -1;
        /// <summary>
        /// One-shot flag so the RPM caption is only made visible on the first value.
        /// </summary>
        private bool crankLabelVisible;

        #endregion

        #region Constructor

        public GenericRelativeCompressionView()
        {
            InitializeComponent();

            //init archived plots
            archivePlots = new Plot[10];
            // Archive plots share axis 0 with the live plot and are added after
            // InitializeComponent, so UpdateGraphData can keep treating Plots[0] as the live
            // series.
            for (int i = 0; i < archivePlots.Length; i++)
            {
                archivePlots[i] = new Plot();
                archivePlots[i].AxisXIndex = 0;
                archivePlots[i].AxisYIndex = 0;
                archivePlots[i].BufferSize = 12;
                archivePlots[i].Color = Color.Gray;
                lineGraph1.GraphAreas[0].Plots.Add(archivePlots[i]);
            }
        }

        #endregion

        #region IRelativeCompressionView Interface

        public bool CountdownLabelVisible
        {
            set { lblCountdown.Visible = value; }
        }

        public bool GraphVisible
        {
            set { lineGraph1.Visible = value; }
        }

        public string CountdownLabelText
        {
            set { lblCountdown.Text = value; }
        }

        public string ProgressLabelText
        {
            set { lblProgress.Text = value; }
        }

        public bool PrintButtonVisible
        {
            set { btnPrint.Visible = value; }
        }

        public bool QuickListButtonEnabled
        {
            set { btnQuickList.Enabled = value; }
        }

        public bool ResetButtonEnabled
        {
            set { btnReset.Enabled = value; }
        }

        public string CrankRpmLabelText
        {
            set
            {
                // The caption label is shown on the first assignment and never hidden again here.
                lblRpms.Text = value;

                // Show the label the first time data is added
                if (!crankLabelVisible)
                {
                    lblRpmLabel.Visible = true;
                    crankLabelVisible = true;
                }
            }
        }

        public int CutCylinder
        {
            set
            {
                cutCylinder = value;
                // Each button turns red if its Tag equals the value and light green otherwise; a
                // value of -1 turns all green. The loop runs to numCylinders, so it relies on
                // CreateCylinderButtons having filled the list for that count.
                for (int i = 0; i < numCylinders; i++)
                {
                    // Highlight the associated cylinder button if it's cut
                    CylinderButtons[i].BackColor = (((int)CylinderButtons[i].Tag) == value ? Color.Red : Color.LightGreen);
                }
            }
        }

        public bool CylinderButtonsVisible
        {
            set
            {
                // Loops over Count, so for RELATIVE and CRANKING, where no buttons are created,
                // this does nothing.
                for (int i = 0; i < CylinderButtons.Count; i++)
                {
                    CylinderButtons[i].Visible = value;

                    // Bring cylinder button to the front, so it's visible above the graph
                    CylinderButtons[i].BringToFront();
                }
            }
        }

        public bool CylinderButtonsEnabled
        {
            set
            {
                for (int i = 0; i < CylinderButtons.Count; i++)
                {
                    CylinderButtons[i].Enabled = value;
                }
            }
        }

        public event EventHandler ResetButtonClicked;

        #endregion

        /// <summary>
        /// The exact type check means only plain Button senders, which are the cylinder buttons
        /// created below, get the cylinder argument; other senders pass their original arguments
        /// through.
        /// </summary>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            // Check if a cylinder was cut, else the sender is either Stop or Exit
            if (sender.GetType() == typeof(Button))
            {
                // Tag is always an int, set in CreateCylinderButtons.
                int cutCyl = (int)(sender as Button).Tag;

                // If a cylinder is already cut, then uncut it
                if (cutCyl == cutCylinder) cutCyl = -1;

                // Example: clicking the button tagged 2 while cutCylinder is 2 sends -1. The field
                // itself only changes when the CutCylinder setter is called.
                base.buttonStartTest_Click(sender, new GenericEventArgs<int>(cutCyl));
            }
            else
                base.buttonStartTest_Click(sender, e);
        }

        public void CreateCylinderButtons(string[] firingOrder)
        {
            // int.Parse throws on any entry that is not a whole number, such as an empty piece
            // from a doubled dash.
            int[] physFiring = firingOrder.Select(str => int.Parse(str)).ToArray();

            // Fixed pixel span the buttons are spread across, below the graph.
            int btnX_Start = 63;
            int btnX_End = 789;
            int btnY = 394;

            // Spread the buttons evenly in a row
            double area = (btnX_End - btnX_Start) / (double)numCylinders;
            // Example with 4 cylinders: area = 726 / 4 = 181.5, so each button is 136 wide.
            int btnWidth = (int)(area * 0.75);

            for (int i = 0; i < numCylinders; i++)
            {
                // Place buttons at each hash mark
                int btnX1 = btnX_Start + (int)(area * i);

                // Move it just to the right a bit
                int btnX = btnX1 + (int)(area / 8.0);

                Button btnCut = new Button();
                btnCut.Font = new Font("Tahoma", 14f, FontStyle.Regular);
                btnCut.Text = firingOrder[i];
                btnCut.Visible = false;
                btnCut.BackColor = Color.LightGreen;
                btnCut.Location = new Point(btnX, btnY);
                btnCut.Size = new Size(btnWidth, 40);

                // Tag pair the physical cylinder
                btnCut.Tag = physFiring[i] - 1;

                btnCut.Name = "btnCylinder" + i;

                // Routes clicks into the buttonStartTest_Click override above rather than a
                // separate handler.
                btnCut.Click += new EventHandler(this.buttonStartTest_Click);

                // Buttons start hidden; CylinderButtonsVisible shows them.
                specialTestPanel1.Controls.Add(btnCut);
                CylinderButtons.Add(btnCut);
            }
        }

        // New Samples have been added to Plot
        public void UpdateGraphData(double[] plotPoints)
        {
            //failsafe to not plot bad data - PTS20016352
            if (plotPoints == null || plotPoints.Length < 2) { return; }

            //if there is plot data in the buffer already, copy the data into the archive plot
            if (lineGraph1.GraphAreas[0].Plots[0].PlotPoints.Count > 0)
            {
                //clear out the archive if it's already used
                if (archivePlots[lastSeries].PlotPoints.Count > 0)
                    archivePlots[lastSeries].PlotPoints.Clear();

                //copy the archived series to the new archive plot

                foreach (PlotPoint pp in lineGraph1.GraphAreas[0].Plots[0].PlotPoints)
                {
                    // Each live point is added to the archive slot, after which the live series is
                    // emptied. The first call skips this because the live plot has no points yet.
                    archivePlots[lastSeries].PlotPoints.Add(pp);
                }

                lineGraph1.GraphAreas[0].Plots[0].PlotPoints.Clear();
                // Advances the ring: slots fill 1, 2 … 9, then 0, so the oldest sweep is
                // overwritten after ten.
                lastSeries = lastSeries < archivePlots.Length - 1 ? lastSeries + 1 : 0;
            }

            //put the last cylinder value in as the first point for looping
            lineGraph1.GraphAreas[0].Plots[0].PlotPoints.Add(new PlotPoint(-1, plotPoints[plotPoints.Length - 1]));

            // Add a point for each cylinder
            for (int i = 0; i < plotPoints.Length; i++)
            {
                // X is the cylinder index. With the wrap points, 4 values give (-1, v3), (0, v0) …
                // (3, v3), (4, v0), so the line joins both ends of the axis.
                lineGraph1.GraphAreas[0].Plots[0].PlotPoints.Add(new PlotPoint(i, plotPoints[i]));
            }

            //put the first cylinder value in again as the last point for looping
            lineGraph1.GraphAreas[0].Plots[0].PlotPoints.Add(new PlotPoint(plotPoints.Length,
                plotPoints[0]));

            //redraw graph with new points
            lineGraph1.GraphAreas[0].Update();
        }

        /// <summary>
        /// Configures the axes per test type and creates cylinder buttons for the types that cut
        /// cylinders; it must be called before CutCylinder or UpdateGraphData. Each call that
        /// reaches CreateCylinderButtons adds a new set of buttons.
        /// </summary>
        public void UpdateGraphAttributes(CompressionTestType type, int numCylinders, string firingOrder)
        {
            this.numCylinders = numCylinders;

            switch (type)
            {
                // RELATIVE and CRANKING share one layout, with no cylinder buttons.
                case CompressionTestType.RELATIVE:
                case CompressionTestType.CRANKING:
                    lineGraph1.GraphAreas[0].AxesY[0].Label.Text = "Power Output (%)";
                    lineGraph1.GraphAreas[0].AxesY[0].Minimum = 60; //PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].Maximum = 101; //PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.Interval = 20; //PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].MajorTick.Interval = 20; //PTS20020461
                    lineGraph1.GraphAreas[0].AxesX[0].TickLabel.Format = "N0";
                    lineGraph1.GraphAreas[0].AxesX[0].TextLabels = firingOrder.Split('-');
                    break;
                case CompressionTestType.QUICKCHECK:

                    // Cylinders to cut
                    CreateCylinderButtons(firingOrder.Split('-'));

                    // Only QUICKCHECK renames the speed caption.
                    lblRpmLabel.Text = "Engine Speed:"; // QuickCheck uses a more generic label

                    lineGraph1.GraphAreas[0].AxesY[0].Label.Text = "Deviation (RPM)";
                    lineGraph1.GraphAreas[0].AxesY[0].Minimum = -40;//PTS20016352
                    lineGraph1.GraphAreas[0].AxesY[0].Maximum = 20;//PTS20016352
                    lineGraph1.GraphAreas[0].AxesY[0].MajorTick.Interval = 10;//PTS20016352
                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.Interval = 20;//PTS20019299

                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.Visible = true;//PTS20019299
                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.LineWidth = 1;//PTS20019299

                    lineGraph1.GraphAreas[0].AxesX[0].TextLabels = firingOrder.Split('-');

                    break;
                case CompressionTestType.ABSOLUTE:

                    // Cylinders to cut
                    CreateCylinderButtons(firingOrder.Split('-'));

                    lineGraph1.GraphAreas[0].AxesY[0].Label.Text = "Deviation (RPM)";
                    lineGraph1.GraphAreas[0].AxesY[0].Minimum = -20; //PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].Maximum = 10; //PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].MajorTick.Interval = 5;//PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.Interval = 10; //PTS20020461

                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.Visible = true;//PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.LineWidth = 1;//PTS20020461

                    lineGraph1.GraphAreas[0].AxesX[0].TextLabels = firingOrder.Split('-');

                    break;
                case CompressionTestType.AUGMENTED:
                    // Show buttons for quicklist and reset
                    btnQuickList.Visible = true;
                    btnReset.Visible = true;

                    // Cylinders to cut
                    CreateCylinderButtons(firingOrder.Split('-'));

                    lineGraph1.GraphAreas[0].AxesY[0].Label.Text = " % ";
                    lineGraph1.GraphAreas[0].AxesY[0].Minimum = -100;//PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].Maximum = 100;//PTS20020461
                    lineGraph1.GraphAreas[0].AxesY[0].MajorGrid.Interval = 20;//PTS20016352
                    lineGraph1.GraphAreas[0].AxesY[0].MajorTick.Interval = 20;//PTS20020461
                    lineGraph1.GraphAreas[0].AxesX[0].TickLabel.Format = "N0";
                    lineGraph1.GraphAreas[0].AxesX[0].TextLabels = firingOrder.Split('-');//PTS20020461

                    break;
            }

            // Applied for every type, including values not matched above: the X axis runs to the
            // cylinder count and is labeled by the split firing order, with grid lines falling
            // between labels.
            lineGraph1.GraphAreas[0].AxesX[0].Maximum = this.numCylinders;
            lineGraph1.GraphAreas[0].AxesX[0].Label.Text = "";
            lineGraph1.GraphAreas[0].AxesX[0].Type = AxisType.Labeled;
            lineGraph1.GraphAreas[0].AxesX[0].MajorGrid.BetweenLabels = true;//PTS20020461
        }

        #region Events

        private void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintText();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Raised only when something is subscribed, passing the original sender and arguments.
            if (this.ResetButtonClicked != null) this.ResetButtonClicked(sender, e);
        }

        private void btnQuickList_Click(object sender, EventArgs e)
        {
            OnShowAssociatedParameters();
        }

        #endregion
    }
}
