/*
 * Registers the JavaScript console as a tool window that is hidden by default and docks at the
 * bottom. It is enabled only while the options report PageEditorDeveloperViewMode as specified.
 * View and ViewModel stay null until Init creates them, so Init must run before either is read.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.ToolWindows;
using IToolWindowContentViewModel = Zenranix.Modeler.Core.View.ToolWindows.IToolWindowContentViewModel;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.WebUI.JSEngine.Logging;
using Zenranix.Modeler.WebUI.WebPageEditors;

namespace Zenranix.Modeler.WebUI.JSEngine.ToolWindow
{
	[Service]
	public class JsConsoleProvider : ToolWindowProvider
	{
		public const string ID = "JsConsole";

		private readonly IOptionProvider optionProvider;
		private readonly ILogStore loggerStore;
		private readonly IDialogs dialogs;

		private JsConsoleControl view;
		private JsConsoleContentViewModel viewModel;

		public JsConsoleProvider(IOptionProvider optionProvider, ILogStore loggerStore, IDialogs dialogs)
		{
			this.optionProvider = optionProvider;
			this.loggerStore = loggerStore;
			this.dialogs = dialogs;
		}

		public override string Id => ID;
		public override string Title => "Javascript Console";

		public override string MenuItemTitle => "&Javascript Console";
		public override int MenuItemPosition => 9;

		public override bool DefaultIsVisible => false;
		public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;

		public override int Order => 8;

		public override IDockableWindowContent View => view;
		public override IToolWindowContentViewModel ViewModel => viewModel;
		/// <summary>
		/// This is evaluated on each read rather than cached.
		/// </summary>
		public override bool IsEnabled => optionProvider.Options.IsOptionSpecified<PageEditorDeveloperViewMode>();

		public override void Init()
		{
			// The view model is built first because the control subscribes to its events in its
			// constructor.
			viewModel = new JsConsoleContentViewModel(loggerStore, dialogs);
			view = new JsConsoleControl(viewModel);
		}
	}
}
