/*
 * WPF entry point that sets up WinForms and Eto styling and asks the command-line handler which
 * form, if any, to show. It runs that form in a WinForms message loop and then shuts the
 * application down.
 */
using System.Windows;
using System.Windows.Forms;
using Eto;
using Eto.Forms;

using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Windows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.VersionSelector
{
	public class App : System.Windows.Application
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);

			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

			Zenranix.Modeler.UIFramework.Styling.Init();
			Zenranix.Modeler.UIFramework.Windows.Styling.Init();

			InitEtoForms();

			// The WPF app must not exit on its own while the WinForms loop runs. The Shutdown call
			// below ends it after the form closes, or straight away when no form is returned.
			System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

			var container = Program.InitContainer(new AssemblyTypesProvider(new Program.AssemblySource()));

			var controller = container.Resolve<ICommandLineHandler>();
			VersionSelectorBaseForm form = controller.HandleCommandLineOptions();

			// A null form means the handler already launched a modeler or had nothing to open.
			if (form != null)
			{
				var winformsForm = container.Resolve<IUIFrameworkFormFactory>().CreateLegacyForm(form);
				winformsForm.Icon = global::Zenranix.VersionSelector.Properties.Resources.Zenranix;
				winformsForm.ShowIcon = true;
				winformsForm.ShowInTaskbar = true;
				winformsForm.StartPosition = FormStartPosition.CenterScreen;

				Dialogs.Init(winformsForm);
				System.Windows.Forms.Application.Run(winformsForm);
			}

			System.Windows.Application.Current.Shutdown();
		}

		private static void InitEtoForms()
		{
			var app = new Eto.Forms.Application();
			app.Attach(null);

			DialogHandlersUtil.RegisterDialogHandlers();
		}
	}
}
