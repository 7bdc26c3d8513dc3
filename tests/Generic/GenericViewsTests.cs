using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Entities;
using Dorvodor.Presenter.Generic.Model;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Generic.Views;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Generic
{
    public class GenericViewsTests
    {
        /// <summary>
        /// Controls are read by their private field names, so renaming a field breaks this at run
        /// time rather than at compile time.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void EnterPasswordView_starts_only_once_required_passwords_are_typed()
        {
            using (var view = new GenericEnterPasswordView())
            {
                var required = new PasswordEntry { Index = 1, Required = true };
                var entered = new PasswordEntry { Index = 2, State = PasswordState.Entered };
                // Box k shows the entry with index k + 1. With two entries, the third box has
                // nothing to show and stays hidden.
                view.SetPasswordEntries(new List<PasswordEntry> { required, entered });
                // Start stays disabled while a required entry has no value.
                Assert.False(view.StartButtonEnabled);
                Assert.False(Field<ProlinkTextBox>(view, "textBoxEx2").Visible);

                ProlinkTextBox entry = Field<ProlinkTextBox>(view, "textBoxEx0");
                // Typing writes through to the entry's Value, which is what enables Start.
                entry.Text = "1234";
                Assert.Equal("1234", required.Value);
                Assert.True(view.StartButtonEnabled);

                ProlinkTextBox done = Field<ProlinkTextBox>(view, "textBoxEx1");
                Assert.Equal("Entered", done.Text);
                Assert.Equal(Color.Green, done.ForeColor);
                // An entry already in the Entered state keeps an empty Value even when its box is
                // typed over.
                done.Text = "typed over";
                Assert.Equal(string.Empty, entered.Value);

                // Changing State later updates the box text and disables Start again.
                required.State = PasswordState.Incorrect;
                Assert.Equal("Incorrect", entry.Text);
                Assert.False(view.StartButtonEnabled);
            }
        }

        [Fact]
        public void MultiTestView_runs_the_test_commands_and_fills_in_from_the_plugin_texts()
        {
            using (var view = new GenericMultiTestView())
            {
                // ProcessWorkItem returns how many arguments the command used: 1 for AddListItem
                // and 3 for SetProgressBar.
                Assert.Equal(1, view.ProcessWorkItem((short)ExtendedTestCommands.AddListItem, new[] { "Idle check" }));
                Assert.Equal(3, view.ProcessWorkItem((short)ExtendedTestCommands.SetProgressBar, new[] { "10", "0", "4" }));
                // The arguments are maximum, minimum and value. A value of 11 is above the maximum
                // of 10, so the bar keeps the earlier 4.
                Assert.Equal(3, view.ProcessWorkItem((short)ExtendedTestCommands.SetProgressBar, new[] { "10", "0", "11" }));
                Assert.Equal(4, Field<ProlinkProgressBar>(view, "barProgress").Value);

                // The header label and the empty parameter list get their default texts here.
                view.DoFinalControlChanges();
                Assert.Equal("Available Test: ", Field<ProlinkLabel>(view, "labelHeaderSelectableTests").Text);
                ProlinkList parameters = Field<ProlinkList>(view, "AssociatedParameters");
                Assert.Equal("NO DEFAULT ASSOCIATED PARAMETERS", parameters.Items[0].Text);
                Assert.Equal("NO DEFAULT VALUE", parameters.Items[0].SubItems[1].Text);
            }
        }

        [Fact]
        public void ProgressBar_and_lamp_views_take_the_values_and_images_their_commands_name()
        {
            using (var view = new GenericProgressBarTestView())
            {
                Assert.Equal(3, view.ProcessWorkItem((short)ExtendedTestCommands.SetProgressBar, new[] { "50", "10", "20" }));
                ProlinkProgressBar bar = Field<ProlinkProgressBar>(view, "progressBar1");
                Assert.Equal(new[] { 50, 10, 20 }, new[] { bar.Maximum, bar.Minimum, bar.Value });
                // A SetProgressBar with only one argument still reports that one argument as used.
                Assert.Equal(1, view.ProcessWorkItem((short)ExtendedTestCommands.SetProgressBar, new[] { "50" }));

                view.ProcessWorkItem((short)ExtendedTestCommands.LabelSet, new[] { "Priming" });
                Assert.Equal("Priming", Field<ProlinkLabel>(view, "label1").Text);
                view.ProcessWorkItem((short)ExtendedTestCommands.EnableStartButton, new[] { "0" });
                Assert.False(view.StartButtonEnabled);
            }

            using (var lamps = new GenericLampTestView())
            {
                // A known image name gives true, an empty name gives false, and an unknown name
                // throws ArgumentException.
                Assert.True(lamps.AssignImageForButton("DefaultPlainImage", 0));
                Assert.True(lamps.AssignImageForButton("ABS_Lamp", 1));
                Assert.False(lamps.AssignImageForButton(string.Empty, 2));
                Assert.Throws<System.ArgumentException>(() => lamps.AssignImageForButton("NoSuchLamp", 3));
            }
        }

        [Fact]
        public void NumericTestView_forgets_the_typed_value_once_the_box_is_emptied()
        {
            using (var view = new GenericNumericTestView())
            {
                ProlinkTextBox box = Field<ProlinkTextBox>(view, "newTxtValueBox");
                // Setting Text raises no key event, so the key-up handler is invoked by hand after
                // each change.
                MethodInfo keyUp = typeof(GenericNumericTestView).GetMethod("prolinkTextBox1_KeyUp", BindingFlags.Instance | BindingFlags.NonPublic);
                box.Text = "12";
                keyUp.Invoke(view, new object[] { box, new KeyEventArgs(Keys.D2) });
                Assert.Equal("12", view.strNewValue);
                box.Text = string.Empty;
                // Once the box is emptied, the stored new value is cleared as well.
                keyUp.Invoke(view, new object[] { box, new KeyEventArgs(Keys.Back) });
                Assert.Equal(string.Empty, view.strNewValue);
            }
        }

        [Fact]
        public void VariableArgumentListView_reports_the_arguments_it_was_given_as_populated_or_not()
        {
            using (var view = new GenericVariableArgumentListView())
            {
                var voltage = new NumericTestArgument { Description = "Voltage", Minimum = "0", Maximum = "100", Units = "V" };
                view.SetArguments(new List<TestArgument> { voltage });
                // The one argument has no value yet. An empty list counts as populated because
                // nothing is left to fill.
                Assert.False(view.ArgumentsPopulated());
                view.SetArguments(new List<TestArgument>());
                Assert.True(view.ArgumentsPopulated());
            }
        }

        [Fact]
        public void Calibration_views_show_a_parameter_s_new_value_in_its_value_column()
        {
            Module module = Xvds.XvdsClientTests.Client.CreateModule(1101, 0);
            Assert.True(module.Register());
            try
            {
                Datapoint shown = module.CreateDatapoint(2501);
                // Both datapoints have the same id, but only update reads the value. The
                // inequality check keeps the test from passing on equal texts.
                Datapoint update = module.CreateDatapoint(2501);
                update.UpdateAttributes(DatapointAttributes.Value);
                Assert.NotEqual(shown.ValueWithUnit, update.ValueWithUnit);

                using (var view = new GenericPasswordCalibrationView())
                {
                    view.ShowParameters(new List<Datapoint> { shown });
                    view.UpdateDatapointValue(update);
                    // Sub-item 1 is the value column of the parameter row.
                    Assert.Equal(update.ValueWithUnit, Field<ProlinkList>(view, "AssociatedParameters").Items[0].SubItems[1].Text);
                }

                using (var view = new GenericStringCalibrationView())
                {
                    view.ShowParameters(shown);
                    view.UpdateDatapointValues(update);
                    Assert.Equal(update.ValueWithUnit, Field<ProlinkList>(view, "AssociatedParameters").Items[0].SubItems[1].Text);
                }
            }
            finally
            {
                module.Unregister();
            }
        }

        [Fact]
        public void AftMaintenanceView_takes_a_log_shorter_than_one_entry()
        {
            Module module = Xvds.XvdsClientTests.Client.CreateModule(1101, 0);
            Assert.True(module.Register());
            try
            {
                using (var view = new GenericAftMaintenanceView())
                {
                    // A single datapoint is less than one log entry, so no row is shown.
                    view.SetMaintenanceLog(new List<Datapoint> { module.CreateDatapoint(2501) });
                    Assert.Empty(Field<ProlinkList>(view, "MaintenanceLog").Items);
                }
            }
            finally
            {
                module.Unregister();
            }
        }
    }
}
