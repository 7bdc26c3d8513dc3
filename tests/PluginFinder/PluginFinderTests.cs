using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Xml;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Xunit;
using Module = Dorvodor.IQ.Xvds.Module;

[assembly: GuiExtensionPlugin(Dorvodor.Tests.PluginFinder.PluginFinderTests.PluginModuleId, 0)]

namespace Dorvodor.Tests.PluginFinder
{
    /// <summary>The GX plug-in type this test assembly offers to PluginFinder.</summary>
    public class TestGuiExtension : IGuiExtension
    {
        public Module Module { get; set; }
        public Control Parent { get; set; }
        public void ParseMessage(string message) { }
        public void Dispose() { }
    }

    public class PluginFinderTests
    {
        /// <summary>
        /// The assembly attribute above uses this same constant, so it is the module id under which
        /// this assembly offers its plug-in.
        /// </summary>
        public const int PluginModuleId = 4711;

        // Runs PluginFinder.exe as the shell does; it searches the folder for Dorvodor*.dll.
        private static int Run(string searchPath, int moduleId, out string type)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(dir, "PluginFinder.exe");
            // A fresh temp file per run, so concurrent runs never read each other's result. Run
            // deletes it after reading.
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            string args = string.Format("\"{0}\" {1} \"{2}\"", searchPath, moduleId, output);
            // On Mono the exe cannot be started directly, so the mono runtime is launched with the
            // exe path as its first argument.
            bool mono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                // The child process writes the result file, so it must have exited before the file
                // is read.
                process.WaitForExit();
                var doc = new XmlDocument();
                // Throws if the finder wrote no file. The failure tests still expect a document,
                // just with empty root text.
                doc.Load(output);
                type = doc.DocumentElement.InnerText;
                File.Delete(output);
                return process.ExitCode;
            }
        }

        [Fact]
        public void PluginFinder_names_the_IGuiExtension_type_of_the_assembly_for_the_module()
        {
            string type;
            Assert.Equal(0, Run(AppDomain.CurrentDomain.BaseDirectory, PluginModuleId, out type));
            Assert.Equal(typeof(TestGuiExtension).AssemblyQualifiedName, type);
        }

        [Fact]
        public void PluginFinder_names_the_generic_plugin_for_the_generic_calibration_views()
        {
            string type;
            Assert.Equal(0, Run(AppDomain.CurrentDomain.BaseDirectory, 0, out type));
            // Module 0 maps to the generic plug-in. Only the start of the name is checked, because
            // the assembly's version, culture and key token are not fixed here.
            Assert.StartsWith("Dorvodor.Prolink.Common.PluginRoot, Dorvodor.Prolink.Generic,", type);
        }

        [Fact]
        public void PluginFinder_fails_with_an_empty_type_on_a_folder_without_the_plugin()
        {
            string empty = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            string type;
            Assert.Equal(1, Run(empty, PluginModuleId, out type));
            Assert.Equal(string.Empty, type);
            Directory.Delete(empty);
        }

        [Fact]
        public void PluginFinder_passes_over_a_library_for_the_module_whose_types_do_not_load()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The library's only type derives from a class of a library that is not installed.
            AssemblyBuilder missing = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("DorvodorMissingBase" + Guid.NewGuid().ToString("N")), AssemblyBuilderAccess.Save);
            TypeBuilder baseType = missing.DefineDynamicModule("DorvodorMissingBase.dll", "DorvodorMissingBase.dll").DefineType("MissingBase", TypeAttributes.Public);
            // This base assembly is never saved to disk, so the derived type below cannot resolve
            // its base when the finder loads it.
            baseType.CreateType();
            // Saved into the searched folder. Its name starts with "Dorvodor" so the finder's
            // Dorvodor*.dll search picks it up.
            AssemblyBuilder library = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("DorvodorUnloadable"), AssemblyBuilderAccess.Save, folder);
            // Claims the test module id, so the finder reaches this library and must then pass
            // over it when its types fail to load.
            library.SetCustomAttribute(new CustomAttributeBuilder(typeof(GuiExtensionPluginAttribute).GetConstructor(new[] { typeof(int), typeof(int) }), new object[] { PluginModuleId, 0 }));
            library.DefineDynamicModule("DorvodorUnloadable.dll", "DorvodorUnloadable.dll").DefineType("Unloadable", TypeAttributes.Public, baseType).CreateType();
            library.Save("DorvodorUnloadable.dll");

            string type;
            Assert.Equal(1, Run(folder, PluginModuleId, out type));
            Assert.Equal(string.Empty, type);
            // Recursive, because the folder now holds the saved library.
            Directory.Delete(folder, true);
        }
    }
}
