using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;

// The generic calibration views are asked for under module 0; the tests of this plug-in under the
// MIRABEX modules.
[assembly: GuiExtensionPlugin((int)ModuleId.None, 0)]
[assembly: GuiExtensionPlugin((int)ModuleId.MirabexAir, 0)]
[assembly: GuiExtensionPlugin((int)ModuleId.MirabexHydraulic, 0)]
