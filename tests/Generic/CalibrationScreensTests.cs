using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Generic.Views;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Tests.Main;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

namespace Dorvodor.Tests.Generic
{
    /// <summary>
    /// A calibration screen of the generic plug-in driven by the engine's own script: the module's messages go to
    /// PluginRoot as the shell hands them over, the screen's answers go back to the module.
    /// </summary>
    public class CalibrationScreensTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private static void Use<T>() where T : class
        {
            if (RootWorkItem.Services.Get<T>() == null)
                RootWorkItem.Services.Add<T>(new Fake<T>().Object);
        }

        [Fact]
        public void Enum_calibration_is_chosen_from_its_list_programmed_and_read_back()
        {
            Use<ITaskDialogService>();
            Use<IPrintReportService>();
            Use<IModuleService>();
            Use<IOwnerSettings>();
            Module module = Xvds.XvdsClientTests.Client.CreateModule(1101, 0);
            Assert.True(module.Register());
            string before = Xvds.ModuleMessagesTests.Value(module, 2502);
            var messages = new BlockingCollection<string>();
            module.DataInputMessageReceived += (s, e) => messages.Add(e.Message);
            using (var workspace = new DeckWorkspace())
            using (var plugin = new PluginRoot { Module = module, Parent = workspace })
            {
                Task<XvdsResult> command = Task.Run(() => module.RunVehicleAppCommand(VehicleAppCommand.RunProcedureByVdsid, new StringBuilder("2502", 64)));
                Assert.StartsWith("221", messages.Take());
                module.SendMessageResponse(0, "0");
                plugin.ParseMessage(messages.Take());
                var view = (GenericEnumCalibrationView)workspace.ActiveSmartPart;
                Assert.Equal("Idle Shutdown Enabled", view.TestName);
                var list = (ProlinkComboBox)typeof(GenericEnumCalibrationView).GetField("comboBoxValues", Private).GetValue(view);
                Assert.Equal(2, list.Items.Count);
                list.SelectedIndex = list.Items.Cast<ProlinkListItem>().ToList().FindIndex(i => i.Text != before);
                typeof(GenericEnumCalibrationView).GetMethod("buttonStartTest_Click", Private).Invoke(view, new object[] { null, EventArgs.Empty });
                plugin.ParseMessage(messages.Take());
                Assert.True(command.Wait(10000));
                Assert.Equal(XvdsResult.Success, command.Result);
            }

            bool programmed = false;
            Assert.Equal(XvdsResult.Success, module.RunVehicleAppCommand(VehicleAppCommand.ProgramCalibrations, ref programmed));
            Assert.NotEqual(before, Xvds.ModuleMessagesTests.Value(module, 2502));
            module.Unregister();
        }

        [Fact]
        public void Alphanumeric_password_refuses_spaces_and_punctuation()
        {
            using (var view = new GenericPasswordCalibrationView())
            {
                view.SetAllowableKeys(KeyPressType.Alphanumeric);
                MethodInfo keyPress = typeof(GenericPasswordCalibrationView).GetMethod("textBox_KeyPress", Private);
                foreach (char key in "a7 -")
                {
                    var e = new KeyPressEventArgs(key);
                    keyPress.Invoke(view, new object[] { null, e });
                    Assert.Equal(!char.IsLetterOrDigit(key), e.Handled);
                }
            }
        }
    }
}
