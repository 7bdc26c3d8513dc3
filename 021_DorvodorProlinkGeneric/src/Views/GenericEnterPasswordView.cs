/*
 * Shows up to seven password rows, each made of a label, a text box and a red required marker, and
 * fills them from a list of password entries. It keeps the inherited start button enabled only
 * while every visible required entry is acceptable. The constructor wraps the designer controls in
 * PasswordModel objects in index order and hooks their ValueChanged events. SetPasswordEntries
 * shows and binds rows, may recentre the left column, then re-evaluates the button, and every edit
 * repeats that check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Generic.Model;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Model;
using Dorvodor.Presenter.Generic.Views;
using System.Drawing;
using Dorvodor.Ultra.Plugin.Base.Views;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Generic.Views
{
    public class GenericEnterPasswordView : GenericView, IEnterPasswordView
    {
        /// <summary>
        /// One model per row, in index order; row i is paired with passwordEntries[i].
        /// </summary>
        private readonly List<PasswordModel> passwordModelCollection = new List<PasswordModel>();

        public GenericEnterPasswordView()
        {
            InitializeComponent();

            // The order of these adds fixes which entry each row shows. Rows 0 to 3 sit inside
            // leftPanel, and rows 4 to 6 sit directly on specialTestPanel1.
            passwordModelCollection.Add(new PasswordModel(label0, textBoxEx0, required0));
            passwordModelCollection.Add(new PasswordModel(label1, textBoxEx1, required1));
            passwordModelCollection.Add(new PasswordModel(label2, textBoxEx2, required2));
            passwordModelCollection.Add(new PasswordModel(label3, textBoxEx3, required3));
            passwordModelCollection.Add(new PasswordModel(label4, textBoxEx4, required4));
            passwordModelCollection.Add(new PasswordModel(label5, textBoxEx5, required5));
            passwordModelCollection.Add(new PasswordModel(label6, textBoxEx6, required6));

            for (int i = 0; i < passwordModelCollection.Count; i++)
            {
                passwordModelCollection[i].ValueChanged += PasswordChanged;
            }
        }

        public string Information
        {
            // Write-only; it only replaces the text of the information label.
            set { information.Text = value; }
        }

        public void SetPasswordEntries(IList<PasswordEntry> passwordEntries)
        {
            for (int i = 0; i < passwordModelCollection.Count; i++)
            {
                // Rows at or past the entry count are hidden and are not rebound. With 3 entries,
                // rows 0 to 2 show and rows 3 to 6 hide. Entries past the seventh are ignored.
                passwordModelCollection[i].Visible = i < passwordEntries.Count;
                if (passwordModelCollection[i].Visible)
                {
                    passwordModelCollection[i].PasswordEntry = passwordEntries[i];
                }
            }

            // Below five entries, only leftPanel rows are in use, so leftPanel is centred across
            // the panel. For example, a panel width of 400 and a leftPanel width of 200 give x =
            // (400 - 200) / 2 = 100.
            if (passwordEntries.Count < 5)
            {
                int width = specialTestPanel1.Size.Width - this.leftPanel.Size.Width;
                width = width / 2;
                leftPanel.Location = new Point(width, leftPanel.Location.Y);
            }

            SetStartButton();
        }

        private void PasswordChanged(object sender, EventArgs e)
        {
            SetStartButton();
        }

        private void SetStartButton()
        {
            // The check runs as a delegate passed to RootWorkItem.Invoke, both after binding and
            // on each value change.
            RootWorkItem.Invoke(new Action(() =>
            {
                bool enabled = true;
                foreach (PasswordModel model in passwordModelCollection)
                {
                    // Hidden rows, rows without an entry and optional rows never disable the
                    // button.
                    if (model.Visible && model.PasswordEntry != null && model.PasswordEntry.Required)
                    {
                        // A required row blocks the start when its entry is Invalid, or when it is
                        // Changed while its text is null or empty. Other states pass even with
                        // empty text.
                        if ((model.PasswordEntry.State == PasswordState.Changed && String.IsNullOrEmpty(model.Value)) ||
                            (model.PasswordEntry.State == PasswordState.Invalid))
                        {
                            enabled = false;
                        }
                    }
                }

                StartButtonEnabled = enabled;
            }));
        }

        private void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericEnterPasswordView));
            this.information = new ProlinkLabel();
            this.textBoxEx6 = new ProlinkTextBox();
            this.textBoxEx5 = new ProlinkTextBox();
            this.textBoxEx4 = new ProlinkTextBox();
            this.textBoxEx3 = new ProlinkTextBox();
            this.textBoxEx2 = new ProlinkTextBox();
            this.textBoxEx1 = new ProlinkTextBox();
            this.textBoxEx0 = new ProlinkTextBox();
            this.label6 = new ProlinkLabel();
            this.label5 = new ProlinkLabel();
            this.label4 = new ProlinkLabel();
            this.label3 = new ProlinkLabel();
            this.label2 = new ProlinkLabel();
            this.label1 = new ProlinkLabel();
            this.label0 = new ProlinkLabel();
            this.required0 = new ProlinkLabel();
            this.required1 = new ProlinkLabel();
            this.required2 = new ProlinkLabel();
            this.required3 = new ProlinkLabel();
            this.required4 = new ProlinkLabel();
            this.required5 = new ProlinkLabel();
            this.required6 = new ProlinkLabel();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.specialTestPanel1.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartTest
            // 
            resources.ApplyResources(this.buttonStartTest, "buttonStartTest");
            // 
            // buttonQuitTest
            // 
            resources.ApplyResources(this.buttonQuitTest, "buttonQuitTest");
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.required6);
            this.specialTestPanel1.Controls.Add(this.required5);
            this.specialTestPanel1.Controls.Add(this.leftPanel);
            this.specialTestPanel1.Controls.Add(this.required4);
            this.specialTestPanel1.Controls.Add(this.textBoxEx6);
            this.specialTestPanel1.Controls.Add(this.textBoxEx5);
            this.specialTestPanel1.Controls.Add(this.textBoxEx4);
            this.specialTestPanel1.Controls.Add(this.label6);
            this.specialTestPanel1.Controls.Add(this.label5);
            this.specialTestPanel1.Controls.Add(this.label4);
            this.specialTestPanel1.Controls.Add(this.information);
            resources.ApplyResources(this.specialTestPanel1, "specialTestPanel1");
            this.specialTestPanel1.Controls.SetChildIndex(this.information, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.label4, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.label5, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.label6, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.textBoxEx4, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.textBoxEx5, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.textBoxEx6, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.required4, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.leftPanel, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.required5, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.required6, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.Info, 0);
            // 
            // information
            // 
            this.information.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.information, "information");
            this.information.Name = "information";
            // 
            // textBoxEx6
            // 
            resources.ApplyResources(this.textBoxEx6, "textBoxEx6");
            this.textBoxEx6.BackColor = System.Drawing.Color.White;
            this.textBoxEx6.Name = "textBoxEx6";
            // 
            // textBoxEx5
            // 
            resources.ApplyResources(this.textBoxEx5, "textBoxEx5");
            this.textBoxEx5.BackColor = System.Drawing.Color.White;
            this.textBoxEx5.Name = "textBoxEx5";
            // 
            // textBoxEx4
            // 
            resources.ApplyResources(this.textBoxEx4, "textBoxEx4");
            this.textBoxEx4.BackColor = System.Drawing.Color.White;
            this.textBoxEx4.Name = "textBoxEx4";
            // 
            // textBoxEx3
            // 
            this.textBoxEx3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxEx3, "textBoxEx3");
            this.textBoxEx3.Name = "textBoxEx3";
            // 
            // textBoxEx2
            // 
            this.textBoxEx2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxEx2, "textBoxEx2");
            this.textBoxEx2.Name = "textBoxEx2";
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxEx1, "textBoxEx1");
            this.textBoxEx1.Name = "textBoxEx1";
            // 
            // textBoxEx0
            // 
            this.textBoxEx0.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxEx0, "textBoxEx0");
            this.textBoxEx0.Name = "textBoxEx0";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Name = "label4";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label0
            // 
            this.label0.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label0, "label0");
            this.label0.Name = "label0";
            // 
            // required0
            // 
            this.required0.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.required0, "required0");
            this.required0.ForeColor = System.Drawing.Color.Red;
            this.required0.Name = "required0";
            // 
            // required1
            // 
            this.required1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.required1, "required1");
            this.required1.ForeColor = System.Drawing.Color.Red;
            this.required1.Name = "required1";
            // 
            // required2
            // 
            this.required2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.required2, "required2");
            this.required2.ForeColor = System.Drawing.Color.Red;
            this.required2.Name = "required2";
            // 
            // required3
            // 
            this.required3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.required3, "required3");
            this.required3.ForeColor = System.Drawing.Color.Red;
            this.required3.Name = "required3";
            // 
            // required4
            // 
            this.required4.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.required4, "required4");
            this.required4.ForeColor = System.Drawing.Color.Red;
            this.required4.Name = "required4";
            // 
            // required5
            // 
            this.required5.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.required5, "required5");
            this.required5.ForeColor = System.Drawing.Color.Red;
            this.required5.Name = "required5";
            // 
            // required6
            // 
            this.required6.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.required6, "required6");
            this.required6.ForeColor = System.Drawing.Color.Red;
            this.required6.Name = "required6";
            // 
            // leftPanel
            // 
            this.leftPanel.BackColor = System.Drawing.Color.White;
            this.leftPanel.Controls.Add(this.label0);
            this.leftPanel.Controls.Add(this.label1);
            this.leftPanel.Controls.Add(this.label2);
            this.leftPanel.Controls.Add(this.label3);
            this.leftPanel.Controls.Add(this.textBoxEx0);
            this.leftPanel.Controls.Add(this.required3);
            this.leftPanel.Controls.Add(this.textBoxEx1);
            this.leftPanel.Controls.Add(this.required2);
            this.leftPanel.Controls.Add(this.textBoxEx2);
            this.leftPanel.Controls.Add(this.required1);
            this.leftPanel.Controls.Add(this.textBoxEx3);
            this.leftPanel.Controls.Add(this.required0);
            resources.ApplyResources(this.leftPanel, "leftPanel");
            this.leftPanel.Name = "leftPanel";
            // 
            // GenericEnterPasswordView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.InfoButtonVisible = true;
            this.Name = "GenericEnterPasswordView";
            this.specialTestPanel1.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private ProlinkLabel information;
        private ProlinkTextBox textBoxEx6;
        private ProlinkTextBox textBoxEx5;
        private ProlinkTextBox textBoxEx4;
        private ProlinkTextBox textBoxEx3;
        private ProlinkTextBox textBoxEx2;
        private ProlinkTextBox textBoxEx1;
        private ProlinkTextBox textBoxEx0;
        private ProlinkLabel label6;
        private ProlinkLabel label5;
        private ProlinkLabel label4;
        private ProlinkLabel label3;
        private ProlinkLabel label2;
        private ProlinkLabel label1;
        private ProlinkLabel label0;
        private ProlinkLabel required6;
        private ProlinkLabel required5;
        private ProlinkLabel required4;
        private ProlinkLabel required3;
        private ProlinkLabel required2;
        private ProlinkLabel required1;
        private ProlinkLabel required0;
        private Panel leftPanel;
    }
}
