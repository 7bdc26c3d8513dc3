/*
 * Runs GUI extension tests for a datapoint's module and keeps the test state (datapoint,
 * workspace, loaded plugin, running flag) in one place. RunTest subscribes to the module's data
 * input messages and issues a descriptor manager command. Messages from the module then go through
 * ParseMessage, which either forwards them to the loaded plugin or, for open requests, loads a
 * plugin through StartTest. Plugins are located by an external finder process on a pool thread
 * while the UI thread keeps pumping messages. EndTest or AbortTest undoes the subscription,
 * disposes the plugin and returns to the main view, raising the ending and ended events around
 * that work.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Shell.Entities;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Module = Dorvodor.IQ.Xvds.Module;

#endregion

namespace Dorvodor.Prolink.Shell.Services
{
	/// <summary>
	/// Manages xVDS Test Plugin instances.
	/// </summary>
	internal class GuiExtensionService : IDisposable
	{
		#region Declarations

		/// <summary>
		/// Control ids that ParseMessage reads from an open request; StartTest treats these four as
		/// generic views and forces the plugin module id to 0 for them.
		/// </summary>
		private enum GenericViewId
		{
			ChangeStringParameter = 1,
			ChangeEnumeratedParameter = 2,
			ChangeNumericParameter = 3,
			ChangePassword = 4
		}

		/// <summary>
		/// Lowest compatibility level a plugin assembly may declare; a plugin attribute with level
		/// -1 is rejected, while 0 or higher passes.
		/// </summary>
		private const int CompatibilityLevel = 0;

		private readonly ILogService logService;
		/// <summary>
		/// Loaded extension for the current test; it is set by the search thread and cleared by
		/// DestroyPlugin.
		/// </summary>
		private Plugin plugin;

		/// <summary>
		/// Set by RunTest and cleared only at the end of EndTest or AbortTest, so TestRunning is
		/// still true while the TestEnding and TestEnded handlers run.
		/// </summary>
		private bool testRunning;
		/// <summary>
		/// True only while RunTest is waiting on the module command; ParseMessage uses it to choose
		/// how Data and OpenRequest messages are handled.
		/// </summary>
		private bool usingNewGxArchitecture;

		private Datapoint datapoint;
		/// <summary>
		/// Signalled by SearchForPluginThread when a search finishes, whether or not a plugin was
		/// found; StartTest resets it before each search.
		/// </summary>
		private ManualResetEvent pluginSearchCompleteEvent;
		private Workspace workspace;

		/// <summary>
		/// Backing delegates for the four test events; the accessors below lock on this instance
		/// while changing them.
		/// </summary>
		private EventHandler testEnded;
		private EventHandler testEnding;
		private EventHandler testStarted;
		private EventHandler testStarting;

		#endregion

		#region Constructors

		/// <summary>
		/// The event starts unsignalled, so the first StartTest wait holds until a search
		/// completes.
		/// </summary>
		public GuiExtensionService([ServiceDependency] ILogService logService)
		{
			this.logService = logService;
			this.pluginSearchCompleteEvent = new ManualResetEvent(false);
		}

		#endregion

		#region Events

		public event EventHandler TestEnded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.testEnded += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.testEnded -= value; }
		}

		public event EventHandler TestEnding
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.testEnding += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.testEnding -= value; }
		}

		public event EventHandler TestStarted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.testStarted += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.testStarted -= value; }
		}

		public event EventHandler TestStarting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.testStarting += value; }

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.testStarting -= value; }
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the current datapoint.
		/// </summary>
		public Datapoint Datapoint
		{
			get { return this.datapoint; }
		}

		/// <summary>
		/// Gets the active test status.
		/// </summary>
		/// <returns><c>true</c> if the test is running, otherwise <c>false</c>.</returns>
		public bool TestRunning
		{
			get { return this.testRunning; }
		}

		#endregion

		#region Methods

		#region IDisposable Members

		/// <summary>
		/// Release all acquired resources.
		/// </summary>
		public void Dispose()
		{
			// Only managed cleanup is done, so the finalizer call is suppressed.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// Run a GUI extension test.
		/// </summary>
		/// <param name="datapoint">The datapoint.</param>
		/// <param name="workspace">The workspace hosting the test.</param>
		/// <returns>An <see cref="GxArchitecture"/> value describing the GX architecture that is currently running.</returns>
		public GxArchitecture RunTest(Datapoint datapoint, Workspace workspace)
		{
			if (datapoint == null)
			{
				throw new ArgumentNullException("datapoint");
			}

			if (workspace == null)
			{
				throw new ArgumentNullException("workspace");
			}

			// A second test cannot start until EndTest or AbortTest clears the flag.
			if (this.testRunning)
			{
				throw new InvalidOperationException(Strings.TestAlreadyRunning);
			}

			this.datapoint = datapoint;
			this.workspace = workspace;
			this.testRunning = true;

			// The handler is attached before the module command so that messages the module sends
			// during that command reach ParseMessage.
			this.AddTestEventHandlers();

			// While this flag is true, Data and OpenRequest messages are forwarded to the plugin
			// instead of starting or ending the test.
			this.usingNewGxArchitecture = true;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.datapoint.Id.ToString());
			this.logService.WriteLine(this.GetType().Name + ".RunTest starting test " + datapoint.LongDescription + ".");
			// The datapoint id, as text in the builder, is the command argument; the call returns
			// only when the command finishes.
			XvdsResult result = this.datapoint.Module.RunVehicleAppCommand(VehicleAppCommand.DescriptorManager, stringBuilder);
			this.logService.WriteLine(this.GetType().Name + ".RunTest test completed.");
			this.usingNewGxArchitecture = false;
			// Success and any other failure end the test on the workspace thread and report the
			// new architecture; UnsupportedOperation leaves the test running and subscribed, so
			// later messages take the old architecture branches in ParseMessage.
			switch (result)
			{
				case XvdsResult.Success:
					this.workspace.Invoke(new Action(() => this.EndTest()));
					return GxArchitecture.New;

				case XvdsResult.UnsupportedOperation:
					this.datapoint.Subscribe();
					return GxArchitecture.Old;

				default:
					this.workspace.Invoke(new Action(() => this.EndTest()));
					return GxArchitecture.New;
			}
		}

		/// <summary>
		/// Disposes the service.
		/// </summary>
		/// <param name="disposing"><c>true</c> if disposing.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the plugin is released; datapoint and workspace references stay as they are.
			if (disposing)
			{
				this.DestroyPlugin();
			}
		}

		private void DestroyPlugin()
		{
			// Disposes the extension once and clears the reference, so a repeated call does
			// nothing.
			if (this.plugin != null)
			{
				this.plugin.Dispose();
				this.plugin = null;
			}
		}

		/// <summary>
		/// End a test forcibly.
		/// </summary>
		public void AbortTest()
		{
			if (this.TestRunning)
			{
				// TestEnding is raised while the datapoint and workspace are still set, and the
				// message handler is removed before the close response is sent.
				this.OnTestEnding(EventArgs.Empty);
				this.RemoveTestEventHandlers();

				if (this.datapoint.Subscribed)
				{
					// We have to send a fake close response as we're not sure what's actually going on in the device, and we don't care.
					this.datapoint.Module.SendMessageResponse(
						(short)0,
						string.Format("{0:d}", TestCommand.CloseResponse));

					this.datapoint.Unsubscribe();
				}

				// References are cleared only after the module handler has been removed, because
				// RemoveTestEventHandlers reads the datapoint.
				this.datapoint = null;
				this.workspace = null;
				this.DestroyPlugin();

				ApplicationController.NavigateTo("Main");

				this.testRunning = false;
				this.OnTestEnded(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Same teardown order as AbortTest, but a subscribed datapoint is sent a close request
		/// code rather than a close response; when no test is running the call does nothing.
		/// </summary>
		private void EndTest()
		{
			if (this.TestRunning)
			{
				this.OnTestEnding(EventArgs.Empty);
				this.RemoveTestEventHandlers();

				if (this.datapoint.Subscribed)
				{
					// The "{0:d}" format writes the enum's numeric value, not its name.
					this.datapoint.Module.SendMessageResponse(
						(short)0,
						string.Format("{0:d}", TestCommand.CloseRequest));

					this.datapoint.Unsubscribe();
				}

				this.datapoint = null;
				this.workspace = null;
				this.DestroyPlugin();

				ApplicationController.NavigateTo("Main");

				this.testRunning = false;
				this.OnTestEnded(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Loads and checks the plugin for an open request, then hands it the message; every exit
		/// path raises TestStarted exactly once, and failure paths call QuitTest after showing an
		/// error.
		/// </summary>
		private void StartTest(string message, int pluginControlId, int pluginModuleId, int sourceModuleId)
		{
			this.OnTestStarting(EventArgs.Empty);

			// For example control id 2 maps to ChangeEnumeratedParameter, so the plugin module id
			// becomes 0 whatever the module sent.
			switch ((GenericViewId)pluginControlId)
			{
				case GenericViewId.ChangeStringParameter:
				case GenericViewId.ChangeEnumeratedParameter:
				case GenericViewId.ChangeNumericParameter:
				case GenericViewId.ChangePassword:
					pluginModuleId = 0;
					break;
			}

			// A plugin already loaded is reused as it is, whatever module id is passed now.
			if (this.plugin == null)
			{
				this.pluginSearchCompleteEvent.Reset();

				int[] pluginArguments = new int[] { pluginModuleId, sourceModuleId };
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.SearchForPluginThread), pluginArguments);
				// Waits in 100 ms steps and pumps the UI message queue between them, so the form
				// stays responsive while the finder process runs.
				while (!this.pluginSearchCompleteEvent.WaitOne(100, false))
				{
					Application.DoEvents();
				}
			}

			// Still null here means the search threw, the finder failed, or the type could not be
			// created.
			if (this.plugin == null)
			{
				this.OnTestStarted(EventArgs.Empty);
				MessageBoxEx.Show(
					string.Format(Strings.CouldNotFindPlugin, pluginModuleId), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				this.QuitTest();
				return;
			}

			// See if we've checked the plugin compatibility
			GuiExtensionPluginAttribute[] attribs = (GuiExtensionPluginAttribute[])
				Attribute.GetCustomAttributes(this.plugin.IGuiExtension.GetType().Assembly, typeof(GuiExtensionPluginAttribute));

			// The first attribute on the plugin assembly whose module id matches is used; no
			// matching attribute fails the bundle check below.
			GuiExtensionPluginAttribute guiExtensionPlugin = null;
			foreach(GuiExtensionPluginAttribute attrib in attribs)
			{
				if (attrib.ModuleId == pluginModuleId)
				{
					guiExtensionPlugin = attrib;
					break;
				}
			}

			// check for Bundle minimum required
			if(guiExtensionPlugin == null || ActivationCodeManager.ServicePackNumber < guiExtensionPlugin.MinimumRequiredBundleNumber)
			{
				this.OnTestStarted(EventArgs.Empty);
				MessageBoxEx.Show(
					Strings.NewerBundleRequired, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				this.QuitTest();
				return;

			}

			// check compatibility level
			if(guiExtensionPlugin == null || guiExtensionPlugin.CompatibilityLevel < GuiExtensionService.CompatibilityLevel)
			{
				this.OnTestStarted(EventArgs.Empty);
				MessageBoxEx.Show(
					Strings.TestNotCompatible, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				this.QuitTest();
				return;
			}

			// Module and parent are assigned before ParseMessage so the plugin can reply and place
			// its view.
			this.plugin.IGuiExtension.Module = this.datapoint.Module;
			this.plugin.IGuiExtension.Parent = this.workspace;

			// A parse failure reported as InvalidOperationException is shown to the user and
			// closes the test; other exceptions propagate.
			if (!string.IsNullOrEmpty(message))
			{
				try
				{
					this.plugin.IGuiExtension.ParseMessage(message);
				}
				catch (InvalidOperationException ex)
				{
					this.OnTestStarted(EventArgs.Empty);
					MessageBoxEx.Show(
						ex.Message,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					this.QuitTest();
					return;
				}
			}
			else
			{
				// Simply send back a response if there is no message...
				this.datapoint.Module.SendMessageResponse(
						(short)0,
						"0");
			}

			this.OnTestStarted(EventArgs.Empty);
		}

		/// <summary>
		/// Sends the numeric close event code; it does not clear the test state itself.
		/// </summary>
		private void QuitTest()
		{
			this.datapoint.Module.SendMessageResponse(
				(short)0,
				string.Format("{0:d}", TestCommand.CloseEvent));
		}

		/// <summary>
		/// The four raisers call their delegate without taking the accessor lock.
		/// </summary>
		private void OnTestEnded(EventArgs e)
		{
			if (this.testEnded != null)
			{
				this.testEnded(this, e);
			}
		}

		private void OnTestEnding(EventArgs e)
		{
			if (this.testEnding != null)
			{
				this.testEnding(this, e);
			}
		}

		private void OnTestStarted(EventArgs e)
		{
			if (this.testStarted != null)
			{
				this.testStarted(this, e);
			}
		}

		private void OnTestStarting(EventArgs e)
		{
			if (this.testStarting != null)
			{
				this.testStarting(this, e);
			}
		}

		/// <summary>
		/// Parses the module data input message.
		/// </summary>
		/// <param name="module">The module.</param>
		/// <param name="message">The module data input message.</param>
		/// <returns><c>true</c> if the message was handled, otherwise <c>false</c>.</returns>
		private bool ParseMessage(Module module, string message)
		{
			// Returns false only when a message must go to a plugin and none is loaded, which
			// leaves the event unhandled; Data, OpenRequest and the two dynamic responses are
			// dispatched on the workspace thread.
			this.logService.WriteLine(this.GetType().Name + ".ParseMessage , module " + module + " got message " + message);
			
			// An empty message or an empty first field throws; a non-numeric first field makes
			// int.Parse throw instead.
			if (string.IsNullOrEmpty(message))
			{
				throw new InvalidOperationException(Strings.InvalidDataInputMessage);
			}

			string[] fields = XvdsClient.SplitXvdsMessage(message);
			if (fields.Length == 0 || string.IsNullOrEmpty(fields[0]))
			{
				throw new InvalidOperationException(Strings.InvalidDataInputMessage);
			}

			// The first field is the command code, cast directly to TestCommand.
			int commandId = int.Parse(fields[0]);
			TestCommand command = (TestCommand)commandId;
			switch (command)
			{
				case TestCommand.Data:
					if (this.usingNewGxArchitecture)
					{
						if (this.plugin != null)
						{
							this.workspace.Invoke(new Action(() => this.plugin.IGuiExtension.ParseMessage(message)));
						}
						else
						{
							return false;
						}
					}
					else
					{
						// In the old architecture a Data message ends the test.
						this.workspace.Invoke(new Action(() => this.EndTest()));
					}

					break;

				case TestCommand.OpenRequest:
					if (this.usingNewGxArchitecture)
					{
						if (this.plugin != null)
						{
							this.workspace.Invoke(new Action(() => this.plugin.IGuiExtension.ParseMessage(message)));
						}
						else
						{
							return false;
						}
					}
					else
					{
						// In the old architecture the second field is the control id; with no
						// control id the test is reported started and a plain "0" response is
						// sent.
						this.workspace.Invoke(
							new Action(
								() =>
									{
										if (fields.Length >= 2 && !string.IsNullOrEmpty(fields[1]))
										{
											int pluginControlId = int.Parse(fields[1]);
											int pluginModuleId = module.ModuleId;
											this.StartTest(message, pluginControlId, pluginModuleId, module.ModuleId);
										}
										else
										{
											this.OnTestStarted(EventArgs.Empty);
											this.datapoint.Module.SendMessageResponse(
												(short)0,
												"0");
										}
									}));
					}

					break;

				// The plugin module id comes from the second field if present, otherwise from the
				// sender; the empty message makes StartTest reply with "0" after loading.
				case TestCommand.OpenDynamicResponse:
					this.workspace.Invoke(
						new Action(
							() =>
								{
									int pluginModuleId = module.ModuleId;
									if (fields.Length >= 2 && !string.IsNullOrEmpty(fields[1]))
									{
										pluginModuleId = int.Parse(fields[1]);
									}

									this.StartTest(string.Empty, 0, pluginModuleId, module.ModuleId);
								}));
					break;

				// Disposes the current plugin so the next open loads a fresh one, then replies "0"
				// to the sending module.
				case TestCommand.CloseDynamicResponse:
					this.workspace.Invoke(
						new Action(
							() =>
								{
									int sourceModuleId = module.ModuleId;
									int pluginModuleId = 0;
									if (fields.Length >= 2 && !string.IsNullOrEmpty(fields[1]))
									{
										pluginModuleId = int.Parse(fields[1]);
									}

									this.DestroyPlugin();

									// Form some semblance of a response.
									module.SendMessageResponse(
										(short)(0),
										"0");
								}));
					
					break;

				// Other command codes go to the plugin on the calling thread.
				default:
					if (this.plugin != null)
					{
						this.plugin.IGuiExtension.ParseMessage(message);
					}
					else
					{
						return false;
					}
					break;
			}

			return true;
		}

		/// <summary>
		/// Runs on a pool thread; the argument array holds the plugin module id then the source
		/// module id.
		/// </summary>
		private void SearchForPluginThread(object state)
		{
			int[] pluginArguments = (int[])state;
			int pluginModuleId = pluginArguments[0];
			int sourceModuleId = pluginArguments[1];
			IGuiExtension guiExtension = null;
			try
			{
				// Any exception, including a malformed output file, is logged and leaves the
				// plugin null.
				guiExtension = GuiExtensionPluginProvider.FindAndLoadPlugin(pluginModuleId);
			}
			catch (Exception ex)
			{
				this.logService.WriteLine(this.GetType().Name + ".SearchForPluginThread plugin search failed: " + ex.Message);
			}
			if (guiExtension != null)
			{
				this.plugin = new Plugin(guiExtension, pluginModuleId, sourceModuleId);
			}

			// Reached after both success and failure, so the wait loop in StartTest always ends.
			this.pluginSearchCompleteEvent.Set();
		}

		#region Event Handlers

		/// <summary>
		/// Ignores messages when no test is running or when another handler already took the
		/// message.
		/// </summary>
		private void OnModuleDataInputMessageReceived(object sender, DataInputMessageReceivedEventArgs e)
		{
			if (!this.TestRunning)
			{
				return;
			}

			if (e.Handled)
			{
				return;
			}

			Module module = sender as Module;
			// The sender is cast with as, so a sender that is not a Module reaches ParseMessage as
			// null.
			e.Handled = this.ParseMessage(module, e.Message);
		}

		#endregion

		#region Event Handler Registration

		/// <summary>
		/// Must be paired with RemoveTestEventHandlers on the same datapoint; EndTest and AbortTest
		/// remove it before clearing the datapoint.
		/// </summary>
		private void AddTestEventHandlers()
		{
			this.datapoint.Module.DataInputMessageReceived +=
				new DataInputMessageReceivedEventHandler(this.OnModuleDataInputMessageReceived);
		}

		private void RemoveTestEventHandlers()
		{
			this.datapoint.Module.DataInputMessageReceived -=
				new DataInputMessageReceivedEventHandler(this.OnModuleDataInputMessageReceived);
		}

		#endregion

		#endregion

		/// <summary>
		/// Holds a loaded extension with the module ids it was found for; disposing it disposes the
		/// extension.
		/// </summary>
		private class Plugin : IDisposable
		{
			public Plugin(IGuiExtension guiExtension, int moduleId, int sourceModuleId)
			{
				this.IGuiExtension = guiExtension;
				this.ModuleId = moduleId;
				this.SourceModuleId = sourceModuleId;
			}

			public IGuiExtension IGuiExtension
			{
				get;
				private set;
			}

			public int ModuleId
			{
				get;
				private set;
			}

			public int SourceModuleId
			{
				get;
				private set;
			}

			public void Dispose()
			{
				this.IGuiExtension.Dispose();
			}
		}

		/// <summary>
		/// Finds the plugin type by running an external finder process that writes the type name to
		/// an XML file, then loads that type.
		/// </summary>
		private static class GuiExtensionPluginProvider
		{
			public static readonly string PluginFinderPath = Path.Combine(@"\Hard Disk\Dorvodor\xVDS", @"PluginFinder.exe");
			public static readonly string PluginPath = Path.Combine(@"\Hard Disk\Dorvodor\xVDS", "Tests");
			public static readonly string PluginOutput = Path.Combine(PluginPath, "Plugin.xml");

			/// <summary>
			/// Returns null if the process fails to start, exits non-zero, or writes an empty name;
			/// WaitForExit blocks the calling pool thread until the finder ends.
			/// </summary>
			public static IGuiExtension FindAndLoadPlugin(int moduleId)
			{
				Process pluginFinder = new Process();
				// For module id 42 the arguments are "\Hard Disk\Dorvodor\xVDS\Tests" 42 "\Hard
				// Disk\Dorvodor\xVDS\Tests\Plugin.xml".
				pluginFinder.StartInfo.Arguments = string.Format("\"{0}\" {1} \"{2}\"", PluginPath, moduleId, PluginOutput);
				pluginFinder.StartInfo.FileName = PluginFinderPath;
				if (pluginFinder.Start())
				{
					pluginFinder.WaitForExit();
					if (pluginFinder.ExitCode == 0)
					{
						string assemblyQualifiedName = GuiExtensionPluginProvider.ReadAssemblyQualifiedName(PluginOutput);
						if (!string.IsNullOrEmpty(assemblyQualifiedName))
						{
							return GuiExtensionPluginProvider.LoadPlugin(PluginPath, assemblyQualifiedName);
						}
					}
				}

				return null;
			}

			private static IGuiExtension LoadPlugin(string path, string assemblyName)
			{
				try
				{
					// The name is split on commas, and the second part is the assembly's simple
					// name; a name with no comma throws here and the outer catch returns null.
					string[] assemblyNameParts = assemblyName.Split(',');
					// For "Dorvodor.Prolink.Foo.View, Dorvodor.Prolink.Foo, Version=…" the files
					// are Dorvodor.Prolink.Foo.dll and Dorvodor.Presenter.Foo.dll.
					string pluginFileName = assemblyNameParts[1].Trim() + ".dll";
					// The presenter assembly's file name is made by replacing one namespace prefix
					// in the plugin file name with another.
					string presenterFileName = pluginFileName.Replace("Dorvodor.Prolink", "Dorvodor.Presenter");
					string pluginPath = Path.Combine(path, pluginFileName);
					string presenterPath = Path.Combine(path, presenterFileName);
					string cePluginPath = Path.Combine(@"\Windows", pluginFileName);
					string cePresenterPath = Path.Combine(@"\Windows", presenterFileName);
					// Both files are copied over any existing copies in the system folder; an
					// IOException is ignored and loading continues from that folder.
					try
					{
						File.Copy(pluginPath, cePluginPath, true);
						File.Copy(presenterPath, cePresenterPath, true);
					}
					catch (IOException)
					{
					}

					Assembly.LoadFrom(cePluginPath);
					// The assembly-qualified name lets Type.GetType resolve the type from the
					// assembly just loaded; a null type or failed creation is caught and yields
					// null.
					Type type = Type.GetType(assemblyName);
					return (IGuiExtension)Activator.CreateInstance(type);
				}
				catch (Exception)
				{
					return null;
				}
			}

			/// <summary>
			/// Expects the root element to be "Type" with the name as its text; any other layout
			/// throws XmlException, which the search thread logs.
			/// </summary>
			private static string ReadAssemblyQualifiedName(string path)
			{
				string assemblyQualifiedName = null;
				using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
				{
					reader.MoveToContent();
					reader.ReadStartElement("Type");
					assemblyQualifiedName = reader.ReadString();
				}

				return assemblyQualifiedName;
			}
		}
	}
}
