using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Xunit;

namespace Dorvodor.Tests.ProlinkControls
{
    public class ProlinkControlsTests
    {
        [Fact]
        public void IP_address_box_joins_its_four_fields_and_clears_a_field_above_255()
        {
            using (ProlinkIPAddressBox box = new ProlinkIPAddressBox())
            {
                List<string> changes = new List<string>();
                box.FieldChanged += (s, e) => changes.Add(e.Field + "=" + e.Value);

                box.Text = "192.168.1.20";
                Assert.Equal("192.168.1.20", box.IPAddress.ToString());
                Assert.Equal(new[] { "1=192", "2=168", "3=1", "4=20" }, changes);

                changes.Clear();
                box.Controls[3].Text = "300";
                Assert.Equal(new[] { "4=300", "4=0" }, changes);
                Assert.Equal("192.168.1.0", box.Text);

                box.Text = string.Empty;
                Assert.Equal(string.Empty, box.Text);
            }
        }

        [Fact]
        public void Category_list_pages_through_its_items_and_keeps_one_selection()
        {
            using (CategoryList list = new CategoryList { ItemHeight = 40, Size = new Size(240, 200) })
            {
                for (int i = 0; i < 12; i++)
                    list.Items.Add(new ListItem("Category " + i));
                int changed = 0;
                list.SelectedIndexChanged += (s, e) => changed++;

                Assert.Equal(5, list.ViewableItemCount);
                Assert.Equal(6, list.GetNextPageStartIndex());
                Assert.Equal(10, list.GetNextPageEndIndex());
                list.ScrollByPage();
                list.ScrollByPage();
                Assert.Equal(10, list.TopIndex);
                Assert.Equal(1, list.GetNextPageStartIndex());
                list.ScrollByPage();
                Assert.Equal(0, list.TopIndex);

                list.Items[7].Selected = true;
                list.SelectedIndex = 2;
                Assert.False(list.Items[7].Selected);
                Assert.Same(list.Items[2], list.SelectedItem);
                Assert.Equal(2, changed);
                list.Items.RemoveAt(2);
                Assert.Equal(-1, list.SelectedIndex);
            }
        }

        [Fact]
        public void Prolink_list_holds_columns_items_checks_and_one_selected_item()
        {
            using (ProlinkList list = new ProlinkList { Size = new Size(300, 200) })
            {
                list.Columns.Add("Module");
                list.Columns.Add("Status");
                ProlinkListItem engine = list.Items.Add("Engine");
                ProlinkListItem brakes = list.Items.Add("Brakes");
                ProlinkListItem body = list.Items.Add("Body");
                brakes.SubItems.Add("Active");

                body.Checked = true;
                engine.Checked = true;
                Assert.Equal(new[] { engine, body }, list.CheckedItems);

                list.SelectedItem = brakes;
                Assert.Equal(1, list.SelectedIndex);
                list.SelectedItem = new ProlinkListItem("Not in the list");
                Assert.Same(brakes, list.SelectedItem);
                Assert.Equal(2, list.Columns.Count);
                Assert.Equal("Active", brakes.SubItems[1].Text);
            }
        }

        [Fact]
        public void Tab_control_whose_last_selected_page_is_removed_selects_nothing()
        {
            using (ProlinkTabControl tabs = new ProlinkTabControl { Size = new Size(300, 200) })
            {
                ProlinkTabPage page = new ProlinkTabPage { Text = "Events" };
                tabs.TabPages.Add(page);
                tabs.SelectedIndex = 0;

                page.Dispose();
                Assert.Equal(-1, tabs.SelectedIndex);
                Assert.Null(tabs.SelectedTab);
            }
        }

        [Fact]
        public void Tab_control_keeps_its_page_when_deselecting_is_cancelled_and_clears_the_selection_on_minus_one()
        {
            using (ProlinkTabControl tabs = new ProlinkTabControl { Size = new Size(300, 200) })
            {
                tabs.TabPages.Add(new ProlinkTabPage { Text = "Events" });
                tabs.TabPages.Add(new ProlinkTabPage { Text = "Faults" });
                tabs.SelectedIndex = 0;

                bool cancel = true;
                tabs.Deselecting += (s, e) => e.Cancel = cancel;
                tabs.SelectedIndex = 1;
                Assert.Equal(0, tabs.SelectedIndex);

                cancel = false;
                tabs.SelectedIndex = -1;
                Assert.Equal(-1, tabs.SelectedIndex);
                Assert.Null(tabs.SelectedTab);
            }
        }

        [Fact]
        public void Side_tab_control_click_between_the_last_visible_tab_and_the_scroll_button_selects_no_page()
        {
            using (ClickableSideTabControl tabs = new ClickableSideTabControl { Size = new Size(300, 450), TabSize = new Size(80, 100), TabSpacing = 0 })
            {
                for (int i = 0; i < 6; i++)
                    tabs.TabPages.Add(new SideTabPage());

                // Three tabs fill Y 0-299; the scroll button starts at Y 339.
                tabs.Tap(260, 310);
                Assert.Equal(0, tabs.SelectedIndex);

                tabs.Tap(260, 150);
                Assert.Equal(1, tabs.SelectedIndex);
            }
        }

        [Fact]
        public void IP_address_box_refits_its_width_when_the_font_grows()
        {
            using (ProlinkIPAddressBox box = new ProlinkIPAddressBox())
            {
                int width = box.Width;
                box.Font = new Font(box.Font.Name, box.Font.Size * 2, box.Font.Style);
                Assert.True(box.Width > width);
                Assert.Equal(box.Controls[3].Right + 3, box.Width);
            }
        }

        [Fact]
        public void Prompts_map_win32_codes_to_buttons_and_return_the_pressed_button_and_input()
        {
            List<string> texts = new List<string>();
            RespondToDialog(form =>
            {
                foreach (Control control in form.Controls)
                {
                    if (control is ProlinkButton)
                        texts.Add(control.Text);
                }
                return "No";
            });
            // MB_YESNO (4) with MB_ICONQUESTION (32).
            Assert.Equal(DialogResult.No, MessageBoxEx.Show("Clear all faults?", "4", "32"));
            Assert.Equal(new[] { "Yes", "No" }, texts);

            string input;
            RespondToDialog(form =>
            {
                foreach (Control control in form.Controls)
                {
                    if (control is ProlinkTextBox)
                        control.Text = "4711";
                }
                return "OK";
            });
            Assert.Equal(DialogResult.OK, InputMsgBox.Show(InputMsgBoxType.Text, "Enter the PIN", MessageBoxButtons.OKCancel,
                MessageBoxIcon.None, out input, '*'));
            Assert.Equal("4711", input);

            RespondToDialog(form =>
            {
                foreach (Control control in form.Controls)
                {
                    if (control is ComboBox)
                        ((ComboBox)control).SelectedIndex = 1;
                }
                return "Cancel";
            });
            InputMsgBoxItem[] items = { new InputMsgBoxItem("Left", "L"), new InputMsgBoxItem("Right", "R") };
            Assert.Equal(DialogResult.Cancel, InputMsgBox.Show(InputMsgBoxType.Dropdown, "Which side?", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question, out input, '\0', items));
            Assert.Equal("R", input);
        }

        [Fact]
        public void Keyboard_layout_reads_on_past_a_dead_key_missing_from_its_view()
        {
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
            Type formType = typeof(Key).Assembly.GetType("Dorvodor.Prolink.Controls.KeyboardForm");
            FieldInfo resources = typeof(Key).Assembly.GetType("Dorvodor.Prolink.Controls.Properties.Resources").GetField("resourceMan", Private);
            resources.SetValue(null, new LayoutResources());
            try
            {
                using (Form form = (Form)Activator.CreateInstance(formType, true))
                {
                    formType.GetMethod("LoadKeyboardLocale", Private, null, new[] { typeof(KeyboardLocale) }, null)
                        .Invoke(form, new object[] { KeyboardLocale.English_UnitedStates });
                    var views = (IDictionary)formType.GetField("keyboardViews", Private).GetValue(form);
                    Assert.Equal(new[] { "Alpha", "Accents", "Numeric" }, views.Keys.Cast<string>());
                    var alpha = (IEnumerable)views["Alpha"].GetType().GetProperty("Keys").GetValue(views["Alpha"]);
                    Assert.Equal('\u00e1', alpha.Cast<Key>().Single(k => k.Character == '\'').ModifiedKeys['a']);
                }
            }
            finally
            {
                resources.SetValue(null, null);
            }
        }

        private class LayoutResources : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture)
            {
                return "<Keyboard defaultView='Alpha'>" +
                    "<KeyboardView name='Alpha'><Keys><Key defaultValue='97'/><Key defaultValue='39'/></Keys></KeyboardView>" +
                    "<KeyboardView name='Accents'><DeadKeys>" +
                    "<DeadKey text='~'><ModifiedKey normal='n' modified='\u00f1'/></DeadKey>" +
                    "<DeadKey text=\"'\"><ModifiedKey normal='a' modified='\u00e1'/></DeadKey>" +
                    "</DeadKeys></KeyboardView>" +
                    "<KeyboardView name='Numeric'><Keys><Key defaultValue='49'/></Keys></KeyboardView></Keyboard>";
            }
        }

        private class ClickableSideTabControl : SideTabControl
        {
            public void Tap(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        /// <summary>
        /// Once a modal dialog is open, lets the action fill it and presses the button it names.
        /// </summary>
        private static void RespondToDialog(System.Func<Form, string> action)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Modal)
                        continue;
                    timer.Dispose();
                    string buttonText = action(form);
                    foreach (Control control in form.Controls)
                    {
                        ProlinkButton button = control as ProlinkButton;
                        if (button != null && button.Text == buttonText)
                            button.PerformClick();
                    }
                    return;
                }
            };
            timer.Start();
        }
    }
}
