/*
 * Shows per-cylinder results for a compression test and, optionally, a performance test in a grid
 * of up to six rows, or a progress message when there are no results. SetResults picks between the
 * progress label and the results panel, and fills each column through SetList. When there are no
 * performance results, it calls AlignLabelsForCompressionTest to shift the remaining columns right
 * and narrow the separators to span them. It then hides row numbers and separators beyond the
 * cylinder count. TestAcceptingInput enables or disables the start and quit buttons together.
 */
namespace Dorvodor.Prolink.Generic.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dorvodor.Prolink.Controls;
    using Dorvodor.Ultra.Plugin.Base.Views;
    using Presenter.Generic.Views;

    public partial class GenericCompressionPerformanceView : GenericView, ICompressionPerformanceView
    {
        public GenericCompressionPerformanceView()
        {
            InitializeComponent();

            // An empty value hides the label through the setter, so the designer's placeholder
            // text is not shown until a real value is set.
            TimeRemaining = String.Empty;
        }

        public string ProgressText
        {
            get
            {
                return lblProgress.Text;
            }

            set
            {
                lblProgress.Text = value;
            }
        }

        public event CancelEventHandler NavigateBack;

        private bool testAcceptingInput = true;

        public bool TestAcceptingInput
        {
            set
            {
                this.testAcceptingInput = value;
                UpdateView();
            }
        }

        public string TimeRemaining
        {
            get
            {
                // Returning empty while hidden makes a read match what was set: setting null or
                // empty hides the label and reads back as empty.
                if (timeRemaining.Visible == false)
                {
                    return String.Empty;
                }

                return timeRemaining.Text;
            }
            
            set
            {
                timeRemaining.Visible = !String.IsNullOrEmpty(value);
                timeRemaining.Text = value;
            }
        }
        public void SetHeaders(List<string> headers)
        {
            // headers needs at least two entries: the first goes above the compression column, the
            // second above the performance column.
            this.prolinkLabel8.Text = headers[0];
            this.prolinkLabel16.Text = headers[1];
        }

        private void SetList(List<ProlinkLabel> list, List<string> results)
        {
            // results may hold at most six entries, one per label, or indexing runs past the list.
            // With four results, labels 0 to 3 get text and are shown, and 4 and 5 are hidden
            // below.
            for (int i = 0; i < results.Count; i++)
            {
                list[i].Text = results[i];
                list[i].Visible = true;
            }

            if (results.Count < 6)
            {
                for (int i = results.Count; i < 6; i++)
                {
                    list[i].Visible = false;
                }
            }
        }

        public void SetResults(List<string> compressionTest, List<string> performanceTest)
        {
            // Both lists null means no results yet, so only the progress text is shown.
            if (compressionTest == null && performanceTest == null)
            {
                lblProgress.Visible = true;
                testResults.Visible = false;
                return;
            }

            lblProgress.Visible = false;

            // compressionTest is read without a null check, so it must be non-null whenever
            // performanceTest is. Its count sets how many cylinder rows stay visible.
            int cylinders = compressionTest.Count;

            SetList(new List<ProlinkLabel>() { this.cctResults1, this.cctResults2, this.cctResults3, 
                                               this.cctResults4, this.cctResults5, this.cctResults6 }, 
                                               compressionTest);

            // A null performance list switches the panel to the single-column compression layout
            // instead of filling the second column.
            if (performanceTest == null)
            {
                AlignLabelsForCompressionTest();
            }
            else
            {
                SetList(new List<ProlinkLabel>() { this.catResults1, this.catResults2, this.catResults3, 
                                                    this.catResults4, this.catResults5, this.catResults6 }, 
                                                    performanceTest);
            }

            SetVisibilityOfCylinderLabelsAndSeparators(cylinders);

            testResults.Visible = true;
        }

        /// <summary>
        /// Hides the separator labels/lines and the labels containing the cylinder number (1 to 6)
        /// of the cylinders the engine does not have.
        /// </summary>
        /// <param name="noOfCylinders">Number of cylinders on the engine.</param>
        private void SetVisibilityOfCylinderLabelsAndSeparators(int noOfCylinders)
        {
            // Six cylinders use every row, so visibility is left as the designer set it.
            if (noOfCylinders == 6)
            {
                 return;
            }

            ProlinkLabel[] separatorLabels = new ProlinkLabel[] 
            { this.lblSeparator1, this.lblSeparator2, this.lblSeparator3, this.lblSeparator4, this.lblSeparator5 };

            ProlinkLabel[] cylinderNumberLabels = new ProlinkLabel[]
            { this.prolinkLabel1, this.prolinkLabel2, this.prolinkLabel3, this.prolinkLabel4, this.prolinkLabel5, this.prolinkLabel6 };

            // Separator index i lies below row i+1. With four cylinders, i runs over 4 and 5:
            // number labels 5 and 6 are hidden, and so is separator index 4. Index 5 has no
            // separator, because five lines divide six rows.
            for (int i = noOfCylinders; i < 6; i++)
            {
                cylinderNumberLabels[i].Visible = false;

                if (i < separatorLabels.Length)
                {
                    separatorLabels[i].Visible = false;
                }
            }
        }

        private void UpdateView()
        {
            // Both buttons follow the one flag, so input is blocked or allowed as a pair.
            QuitButtonEnabled = testAcceptingInput;
            StartButtonEnabled = testAcceptingInput;
        }

        private void AlignLabelsForCompressionTest()
        {
            ProlinkLabel[] lblsToUpdate = new ProlinkLabel[] {prolinkLabel1, prolinkLabel2, prolinkLabel3, prolinkLabel4, prolinkLabel5, prolinkLabel6,
                                                                 prolinkLabel7, prolinkLabel8, cctResults1, cctResults2, cctResults3, cctResults4,
                                                                 cctResults5,cctResults6 };  
            foreach (ProlinkLabel label in lblsToUpdate)
            {
                // The 105-pixel shift is added to each label's current position, moving the
                // cylinder and compression columns toward the centre of the space freed by the
                // hidden column.
                label.Location = new System.Drawing.Point(label.Location.X + 105, label.Location.Y);
            }

            ProlinkLabel[] lblsToHide = new ProlinkLabel[] { prolinkLabel16, catResults1, catResults2, catResults3, catResults4, catResults5, catResults6 };

            foreach (ProlinkLabel label in lblsToHide)
            {
                label.Visible = false;
            }

            // After the shift, the Cylinder header starts at x 108 and the compression header ends
            // at 211 + 178 = 389, so each separator spans 281 pixels under the two remaining
            // columns.
            int leftPosition = prolinkLabel7.Location.X, rightPosition = prolinkLabel8.Location.X + prolinkLabel8.Width;

            ProlinkLabel[] lblsToResize = new ProlinkLabel[] { lblSeparator1, lblSeparator2, lblSeparator3, lblSeparator4, lblSeparator5 };

            foreach (ProlinkLabel label in lblsToResize)
            {
                label.Location = new System.Drawing.Point(leftPosition, label.Location.Y);
                label.Width = rightPosition - leftPosition;
            }
        }
    }
}
