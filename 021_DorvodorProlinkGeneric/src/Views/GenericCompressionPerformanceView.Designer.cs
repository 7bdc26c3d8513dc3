namespace Dorvodor.Prolink.Generic.Views
{
    using System.ComponentModel;

    using Dorvodor.Prolink.Controls;

    partial class GenericCompressionPerformanceView
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
     
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProgress = new ProlinkLabel();
            this.testResults = new ProlinkPanel();
            this.lblSeparator5 = new ProlinkLabel();
            this.lblSeparator4 = new ProlinkLabel();
            this.lblSeparator3 = new ProlinkLabel();
            this.lblSeparator2 = new ProlinkLabel();
            this.lblSeparator1 = new ProlinkLabel();
            this.prolinkLabel1 = new ProlinkLabel();
            this.prolinkLabel2 = new ProlinkLabel();
            this.prolinkLabel3 = new ProlinkLabel();
            this.prolinkLabel4 = new ProlinkLabel();
            this.prolinkLabel5 = new ProlinkLabel();
            this.prolinkLabel6 = new ProlinkLabel();
            this.prolinkLabel7 = new ProlinkLabel();
            this.prolinkLabel8 = new ProlinkLabel();
            this.prolinkLabel16 = new ProlinkLabel();
            this.cctResults1 = new ProlinkLabel();
            this.cctResults2 = new ProlinkLabel();
            this.cctResults3 = new ProlinkLabel();
            this.cctResults4 = new ProlinkLabel();
            this.cctResults5 = new ProlinkLabel();
            this.cctResults6 = new ProlinkLabel();
            this.catResults1 = new ProlinkLabel();
            this.catResults2 = new ProlinkLabel();
            this.catResults3 = new ProlinkLabel();
            this.catResults4 = new ProlinkLabel();
            this.catResults5 = new ProlinkLabel();
            this.catResults6 = new ProlinkLabel();
            this.timeRemaining = new ProlinkLabel();
            this.specialTestPanel1.SuspendLayout();
            this.testResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartTest
            // 
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.timeRemaining);
            this.specialTestPanel1.Controls.Add(this.lblProgress);
            this.specialTestPanel1.Controls.Add(this.testResults);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.specialTestPanel1.Controls.SetChildIndex(this.testResults, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.lblProgress, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.Info, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.timeRemaining, 0);
            // 
            // lblProgress
            // 
            this.lblProgress.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblProgress.Location = new System.Drawing.Point(3, 385);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(794, 112);
            this.lblProgress.TabIndex = 2;
            this.lblProgress.Text = "prolinkLabel1";
            this.lblProgress.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // testResults
            // 
            this.testResults.Controls.Add(this.lblSeparator5);
            this.testResults.Controls.Add(this.lblSeparator4);
            this.testResults.Controls.Add(this.lblSeparator3);
            this.testResults.Controls.Add(this.lblSeparator2);
            this.testResults.Controls.Add(this.lblSeparator1);
            this.testResults.Controls.Add(this.prolinkLabel1);
            this.testResults.Controls.Add(this.prolinkLabel2);
            this.testResults.Controls.Add(this.prolinkLabel3);
            this.testResults.Controls.Add(this.prolinkLabel4);
            this.testResults.Controls.Add(this.prolinkLabel5);
            this.testResults.Controls.Add(this.prolinkLabel6);
            this.testResults.Controls.Add(this.prolinkLabel7);
            this.testResults.Controls.Add(this.prolinkLabel8);
            this.testResults.Controls.Add(this.prolinkLabel16);
            this.testResults.Controls.Add(this.cctResults1);
            this.testResults.Controls.Add(this.cctResults2);
            this.testResults.Controls.Add(this.cctResults3);
            this.testResults.Controls.Add(this.cctResults4);
            this.testResults.Controls.Add(this.cctResults5);
            this.testResults.Controls.Add(this.cctResults6);
            this.testResults.Controls.Add(this.catResults1);
            this.testResults.Controls.Add(this.catResults2);
            this.testResults.Controls.Add(this.catResults3);
            this.testResults.Controls.Add(this.catResults4);
            this.testResults.Controls.Add(this.catResults5);
            this.testResults.Controls.Add(this.catResults6);
            this.testResults.Location = new System.Drawing.Point(164, 99);
            this.testResults.Name = "testResults";
            this.testResults.Size = new System.Drawing.Size(468, 302);
            this.testResults.Visible = false;
            // 
            // lblSeparator5
            // 
            this.lblSeparator5.BackColor = System.Drawing.Color.Black;
            this.lblSeparator5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblSeparator5.Location = new System.Drawing.Point(3, 246);
            this.lblSeparator5.Name = "lblSeparator5";
            this.lblSeparator5.Size = new System.Drawing.Size(461, 1);
            this.lblSeparator5.TabIndex = 0;
            this.lblSeparator5.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lblSeparator4
            // 
            this.lblSeparator4.BackColor = System.Drawing.Color.Black;
            this.lblSeparator4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblSeparator4.Location = new System.Drawing.Point(3, 206);
            this.lblSeparator4.Name = "lblSeparator4";
            this.lblSeparator4.Size = new System.Drawing.Size(461, 1);
            this.lblSeparator4.TabIndex = 1;
            this.lblSeparator4.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lblSeparator3
            // 
            this.lblSeparator3.BackColor = System.Drawing.Color.Black;
            this.lblSeparator3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblSeparator3.Location = new System.Drawing.Point(3, 163);
            this.lblSeparator3.Name = "lblSeparator3";
            this.lblSeparator3.Size = new System.Drawing.Size(461, 1);
            this.lblSeparator3.TabIndex = 2;
            this.lblSeparator3.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lblSeparator2
            // 
            this.lblSeparator2.BackColor = System.Drawing.Color.Black;
            this.lblSeparator2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblSeparator2.Location = new System.Drawing.Point(3, 125);
            this.lblSeparator2.Name = "lblSeparator2";
            this.lblSeparator2.Size = new System.Drawing.Size(461, 1);
            this.lblSeparator2.TabIndex = 3;
            this.lblSeparator2.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lblSeparator1
            // 
            this.lblSeparator1.BackColor = System.Drawing.Color.Black;
            this.lblSeparator1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.lblSeparator1.Location = new System.Drawing.Point(3, 86);
            this.lblSeparator1.Name = "lblSeparator1";
            this.lblSeparator1.Size = new System.Drawing.Size(461, 1);
            this.lblSeparator1.TabIndex = 4;
            this.lblSeparator1.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel1
            // 
            this.prolinkLabel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.prolinkLabel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel1.Location = new System.Drawing.Point(30, 54);
            this.prolinkLabel1.Name = "prolinkLabel1";
            this.prolinkLabel1.Size = new System.Drawing.Size(80, 23);
            this.prolinkLabel1.TabIndex = 5;
            this.prolinkLabel1.Text = "1";
            this.prolinkLabel1.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel2
            // 
            this.prolinkLabel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.prolinkLabel2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel2.Location = new System.Drawing.Point(30, 96);
            this.prolinkLabel2.Name = "prolinkLabel2";
            this.prolinkLabel2.Size = new System.Drawing.Size(80, 23);
            this.prolinkLabel2.TabIndex = 6;
            this.prolinkLabel2.Text = "2";
            this.prolinkLabel2.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel3
            // 
            this.prolinkLabel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.prolinkLabel3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel3.Location = new System.Drawing.Point(30, 135);
            this.prolinkLabel3.Name = "prolinkLabel3";
            this.prolinkLabel3.Size = new System.Drawing.Size(80, 23);
            this.prolinkLabel3.TabIndex = 7;
            this.prolinkLabel3.Text = "3";
            this.prolinkLabel3.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel4
            // 
            this.prolinkLabel4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.prolinkLabel4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel4.Location = new System.Drawing.Point(30, 175);
            this.prolinkLabel4.Name = "prolinkLabel4";
            this.prolinkLabel4.Size = new System.Drawing.Size(80, 23);
            this.prolinkLabel4.TabIndex = 8;
            this.prolinkLabel4.Text = "4";
            this.prolinkLabel4.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel5
            // 
            this.prolinkLabel5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.prolinkLabel5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel5.Location = new System.Drawing.Point(30, 218);
            this.prolinkLabel5.Name = "prolinkLabel5";
            this.prolinkLabel5.Size = new System.Drawing.Size(80, 23);
            this.prolinkLabel5.TabIndex = 9;
            this.prolinkLabel5.Text = "5";
            this.prolinkLabel5.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel6
            // 
            this.prolinkLabel6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.prolinkLabel6.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel6.Location = new System.Drawing.Point(30, 259);
            this.prolinkLabel6.Name = "prolinkLabel6";
            this.prolinkLabel6.Size = new System.Drawing.Size(80, 23);
            this.prolinkLabel6.TabIndex = 10;
            this.prolinkLabel6.Text = "6";
            this.prolinkLabel6.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel7
            // 
            this.prolinkLabel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(62)))), ((int)(((byte)(99)))));
            this.prolinkLabel7.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel7.ForeColor = System.Drawing.Color.White;
            this.prolinkLabel7.Location = new System.Drawing.Point(3, 5);
            this.prolinkLabel7.Name = "prolinkLabel7";
            this.prolinkLabel7.Size = new System.Drawing.Size(103, 40);
            this.prolinkLabel7.TabIndex = 11;
            this.prolinkLabel7.Text = "Cylinder";
            this.prolinkLabel7.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleRight;
            // 
            // prolinkLabel8
            // 
            this.prolinkLabel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(62)))), ((int)(((byte)(99)))));
            this.prolinkLabel8.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel8.ForeColor = System.Drawing.Color.White;
            this.prolinkLabel8.Location = new System.Drawing.Point(106, 5);
            this.prolinkLabel8.Name = "prolinkLabel8";
            this.prolinkLabel8.Size = new System.Drawing.Size(178, 40);
            this.prolinkLabel8.TabIndex = 12;
            this.prolinkLabel8.Text = "Compression Test";
            this.prolinkLabel8.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkLabel16
            // 
            this.prolinkLabel16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(62)))), ((int)(((byte)(99)))));
            this.prolinkLabel16.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel16.ForeColor = System.Drawing.Color.White;
            this.prolinkLabel16.Location = new System.Drawing.Point(284, 5);
            this.prolinkLabel16.Name = "prolinkLabel16";
            this.prolinkLabel16.Size = new System.Drawing.Size(180, 40);
            this.prolinkLabel16.TabIndex = 13;
            this.prolinkLabel16.Text = "Performance Test";
            this.prolinkLabel16.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // cctResults1
            // 
            this.cctResults1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cctResults1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cctResults1.Location = new System.Drawing.Point(112, 56);
            this.cctResults1.Name = "cctResults1";
            this.cctResults1.Size = new System.Drawing.Size(172, 23);
            this.cctResults1.TabIndex = 14;
            this.cctResults1.Text = "100%";
            this.cctResults1.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // cctResults2
            // 
            this.cctResults2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cctResults2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cctResults2.Location = new System.Drawing.Point(112, 96);
            this.cctResults2.Name = "cctResults2";
            this.cctResults2.Size = new System.Drawing.Size(172, 23);
            this.cctResults2.TabIndex = 15;
            this.cctResults2.Text = "100%";
            this.cctResults2.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // cctResults3
            // 
            this.cctResults3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cctResults3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cctResults3.Location = new System.Drawing.Point(112, 135);
            this.cctResults3.Name = "cctResults3";
            this.cctResults3.Size = new System.Drawing.Size(172, 23);
            this.cctResults3.TabIndex = 16;
            this.cctResults3.Text = "100%";
            this.cctResults3.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // cctResults4
            // 
            this.cctResults4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cctResults4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cctResults4.Location = new System.Drawing.Point(112, 175);
            this.cctResults4.Name = "cctResults4";
            this.cctResults4.Size = new System.Drawing.Size(172, 23);
            this.cctResults4.TabIndex = 17;
            this.cctResults4.Text = "100%";
            this.cctResults4.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // cctResults5
            // 
            this.cctResults5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cctResults5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cctResults5.Location = new System.Drawing.Point(112, 218);
            this.cctResults5.Name = "cctResults5";
            this.cctResults5.Size = new System.Drawing.Size(172, 23);
            this.cctResults5.TabIndex = 18;
            this.cctResults5.Text = "100%";
            this.cctResults5.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // cctResults6
            // 
            this.cctResults6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.cctResults6.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.cctResults6.Location = new System.Drawing.Point(112, 259);
            this.cctResults6.Name = "cctResults6";
            this.cctResults6.Size = new System.Drawing.Size(172, 23);
            this.cctResults6.TabIndex = 19;
            this.cctResults6.Text = "100%";
            this.cctResults6.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // catResults1
            // 
            this.catResults1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.catResults1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.catResults1.Location = new System.Drawing.Point(305, 56);
            this.catResults1.Name = "catResults1";
            this.catResults1.Size = new System.Drawing.Size(146, 23);
            this.catResults1.TabIndex = 20;
            this.catResults1.Text = "100%";
            this.catResults1.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // catResults2
            // 
            this.catResults2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.catResults2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.catResults2.Location = new System.Drawing.Point(305, 96);
            this.catResults2.Name = "catResults2";
            this.catResults2.Size = new System.Drawing.Size(146, 23);
            this.catResults2.TabIndex = 21;
            this.catResults2.Text = "100%";
            this.catResults2.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // catResults3
            // 
            this.catResults3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.catResults3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.catResults3.Location = new System.Drawing.Point(305, 135);
            this.catResults3.Name = "catResults3";
            this.catResults3.Size = new System.Drawing.Size(146, 23);
            this.catResults3.TabIndex = 22;
            this.catResults3.Text = "100%";
            this.catResults3.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // catResults4
            // 
            this.catResults4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.catResults4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.catResults4.Location = new System.Drawing.Point(305, 175);
            this.catResults4.Name = "catResults4";
            this.catResults4.Size = new System.Drawing.Size(146, 23);
            this.catResults4.TabIndex = 23;
            this.catResults4.Text = "100%";
            this.catResults4.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // catResults5
            // 
            this.catResults5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.catResults5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.catResults5.Location = new System.Drawing.Point(305, 218);
            this.catResults5.Name = "catResults5";
            this.catResults5.Size = new System.Drawing.Size(146, 23);
            this.catResults5.TabIndex = 24;
            this.catResults5.Text = "100%";
            this.catResults5.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // catResults6
            // 
            this.catResults6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.catResults6.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.catResults6.Location = new System.Drawing.Point(305, 259);
            this.catResults6.Name = "catResults6";
            this.catResults6.Size = new System.Drawing.Size(146, 23);
            this.catResults6.TabIndex = 25;
            this.catResults6.Text = "100%";
            this.catResults6.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // timeRemaining
            // 
            this.timeRemaining.BackColor = System.Drawing.Color.White;
            this.timeRemaining.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.timeRemaining.Location = new System.Drawing.Point(10, 37);
            this.timeRemaining.Name = "timeRemaining";
            this.timeRemaining.Size = new System.Drawing.Size(223, 31);
            this.timeRemaining.TabIndex = 4;
            this.timeRemaining.Text = "Time Remaining: 90 Seconds";
            this.timeRemaining.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // GenericCompressionPerformanceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.InfoButtonVisible = true;
            this.Name = "GenericCompressionPerformanceView";
            this.specialTestPanel1.ResumeLayout(false);
            this.testResults.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ProlinkLabel lblProgress;
        private ProlinkPanel testResults;
        private ProlinkLabel prolinkLabel1;
        private ProlinkLabel prolinkLabel2;
        private ProlinkLabel prolinkLabel3;
        private ProlinkLabel prolinkLabel4;
        private ProlinkLabel prolinkLabel5;
        private ProlinkLabel prolinkLabel6;
        private ProlinkLabel prolinkLabel7;
        private ProlinkLabel prolinkLabel8;
        private ProlinkLabel cctResults1;
        private ProlinkLabel cctResults2;
        private ProlinkLabel cctResults3;
        private ProlinkLabel cctResults4;
        private ProlinkLabel cctResults5;
        private ProlinkLabel cctResults6;
        private ProlinkLabel catResults6;
        private ProlinkLabel catResults5;
        private ProlinkLabel catResults4;
        private ProlinkLabel catResults3;
        private ProlinkLabel catResults2;
        private ProlinkLabel catResults1;
        private ProlinkLabel prolinkLabel16;
        private ProlinkLabel lblSeparator2;
        private ProlinkLabel lblSeparator1;
        private ProlinkLabel lblSeparator5;
        private ProlinkLabel lblSeparator4;
        private ProlinkLabel lblSeparator3;
        private ProlinkLabel timeRemaining;
    }
}
