/*
 * Connects extensions composed by IExtensionComposer to the modeler GUI. The first call to
 * GetDockButtons, GetTopLevelMenuItems or Init registers the host APIs, then composes toolbar,
 * GUI, menu and tool-window extensions and shows any load errors in one dialog. Toolbar extensions
 * become dock buttons, menu extensions become top-level menu entries, and tool-window extensions
 * are initialized through ToolWindowUtil. On project open each GUI extension receives its own
 * ModelProxy, and on project close the extensions are notified and their proxies are released. The
 * extension collections are filled by Initialize, and extensionModels is kept in the same order as
 * extensionGuis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Extension.Interactive;
using Zenranix.Modeler.Extension.Interactive.Menu;
using Zenranix.Modeler.Extension.Interactive.Toolbar;
using Zenranix.Modeler.Extension.Interactive.ToolWindow;
using Zenranix.Modeler.Extension.Loader.Apis;
using Zenranix.Modeler.Extension.Loader.ModelProxies;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions;
using Zenranix.Modeler.Extension.Loader.ToolWindow;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using MenuUtil = Zenranix.Modeler.Extension.Loader.Menus.MenuUtil;
using IModelerGui = Zenranix.Modeler.Extension.Interactive.IModelerGui;

namespace Zenranix.Modeler.Extension.Loader
{
    [Service]
    class ExtensionGuiLoader : IGuiPlugin, IMxDockButtonProvider, ITopLevelMenuItemsProvider
    {
        [NotNull] readonly IExtensionComposer extensionComposer;
        [NotNull] readonly IDialogs dialogs;
        [NotNull] readonly IProjectManager projectManager;
        [NotNull] readonly IUnitSaver unitSaver;
        [NotNull] readonly ISignInManager signInManager;
        [NotNull] readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        [NotNull] readonly IModulePackageImporter modulePackageImporter;
        [NotNull] readonly ILogManager logManager;
        [NotNull] readonly IMainMenuViewModel mainMenuViewModel;
        [NotNull] readonly IEnumerable<IMenuItemsProvider> menuItemsProviders;
        [NotNull] readonly IGuiThreadExecutor guiThreadExecutor;
        [NotNull] readonly IDockControlViewModel dockControlViewModel;
        [NotNull] readonly IDragDropHelper dragDropHelper;
        [NotNull] readonly ITabbedEditorManager tabbedEditorManager;
        /// <summary>
        /// Holds one proxy per GUI extension, in the order of extensionGuis; filled on project open
        /// and cleared on project close.
        /// </summary>
        [NotNull, ItemNotNull] readonly List<ModelProxy> extensionModels = new List<ModelProxy>();
        /// <summary>
        /// Stays null until Initialize has run, which makes it the guard against composing twice.
        /// </summary>
        IReadOnlyList<ExtensionGuiBase> extensionGuis;
        IEnumerable<ExtensionMenuBase> extensionMenus;
        IEnumerable<ExtensionToolWindowBase> extensionToolWindows;
        IReadOnlyList<ExtensionToolbarBase> extensionsToolbars;

        public ExtensionGuiLoader(
            IExtensionComposer extensionComposer,
            IDialogs dialogs,
            IProjectManager projectManager,
            IUnitSaver unitSaver,
            ISignInManager signInManager,
            IFileSystemPluginRegistry fileSystemPluginRegistry,
            IModulePackageImporter modulePackageImporter,
            ILogManager logManager,
            IMainMenuViewModel mainMenuViewModel,
            IEnumerable<IMenuItemsProvider> menuItemsProviders,
            ITabbedEditorManager tabbedEditorManager,
            IGuiThreadExecutor guiThreadExecutor,
            IDockControlViewModel dockControlViewModel,
            IDragDropHelper dragDropHelper)
        {
            this.extensionComposer = extensionComposer;
            this.dialogs = dialogs;
            this.projectManager = projectManager;
            this.unitSaver = unitSaver;
            this.signInManager = signInManager;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.modulePackageImporter = modulePackageImporter;
            this.logManager = logManager;
            this.mainMenuViewModel = mainMenuViewModel;
            this.menuItemsProviders = menuItemsProviders;
            this.tabbedEditorManager = tabbedEditorManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.dockControlViewModel = dockControlViewModel;
            this.dragDropHelper = dragDropHelper;
            // Both handlers read extensionGuis, which is only set by Initialize.
            projectManager.ProjectOpened += HandleProjectOpened;
            projectManager.ProjectClosed += HandleProjectClosed;
        }

        IEnumerable<(MxDockButtonViewModel, int)> IMxDockButtonProvider.GetDockButtons()
        {
            Initialize();
            // Each dock button is paired with the priority its extension view model supplies.
            var result = new List<(MxDockButtonViewModel ToolbarButton, int Priority)>();
            extensionsToolbars.ForEachExtension(e =>
            {
                result.AddRange(e.CreateToolbarButtons().Select(vm => (ToZenranixViewModel(vm, e), vm.Priority)));
            });
            return result;
        }

        public IEnumerable<(string title, string description, int position)> GetTopLevelMenuItems()
        {
            Initialize();
            // MenuUtil adds each extension's menus to the main menu view model and returns the
            // header, command id and priority tuples collected here.
            var menuUtil = new MenuUtil(mainMenuViewModel, menuItemsProviders);
            var result = new List<(string Header, string CommandId, int Priority)>();
            extensionMenus.ForEachExtension(e => { result.AddRange(menuUtil.AddMenus(e)); });
            return result;
        }

        int IGuiPlugin.Weight => 100;

        void IGuiPlugin.Init()
        {
            // Composition must finish before GUI extensions are initialized and tool windows are
            // added to the dock control.
            Initialize();
            extensionGuis.ForEachExtension(e => { e.Initialize(); });
            var toolWindowUtil = new ToolWindowUtil(dockControlViewModel, mainMenuViewModel);
            extensionToolWindows.ForEachExtension(toolWindowUtil.InitializeExtensionToolWindow);
        }

        void IGuiPlugin.OnActiveControlChanged(Common.ISelectedObjectProvider control)
        {
        }

        void IGuiPlugin.InitUI(System.Windows.Forms.MenuStrip menuStrip)
        {
        }

        void HandleProjectOpened([NotNull] IProject project, bool isNewProject)
        {
            // The capacity is set ahead because exactly one proxy is added per GUI extension
            // below.
            extensionModels.Capacity = extensionGuis.Count;
            extensionGuis.ForEachExtension(e =>
            {
                // Each extension gets its own proxy, named after that extension, over the opened
                // project.
                var extensionModel = new ModelProxy(project, unitSaver, e.GetExtensionName());
                extensionModels.Add(extensionModel);
                e.ProjectOpened(extensionModel);
            });
        }

        void HandleProjectClosed(IProject project, bool isModelerClosing)
        {
            // The index passed with each extension selects its matching proxy, which relies on
            // extensionModels having been filled in the same order.
            extensionGuis.ForEachExtension((e, i) =>
            {
                e.ProjectClosed();
                // This runs after the extension's ProjectClosed, so it covers transactions the
                // extension left open while closing.
                extensionModels[i].EnsureNoPendingTransaction();
            });
            extensionModels.Clear();
        }

        void Initialize()
        {
            if (extensionGuis != null)
            {
                return;
            }

            // The APIs are registered before composition, so extension imports of ISignIn,
            // IModelOperator or IModelerGui can resolve instead of being reported as broken
            // dependencies.
            extensionComposer.RegisterApi<ISignIn>(new SignInApi(signInManager));
            extensionComposer.RegisterApi<IModelOperator>(new ModelOperatorApi(fileSystemPluginRegistry, modulePackageImporter, logManager));
            extensionComposer.RegisterApi<IModelerGui>(
                new ModelerGuiApi(tabbedEditorManager, dragDropHelper, projectManager));

            // All four compositions run through the GUI thread executor.
            guiThreadExecutor.Execute(() =>
            {
                Option<System.ComponentModel.Composition.CompositionException>
                    toolbarExtensionLoadingError;
                extensionsToolbars = extensionComposer
                    .ComposeExtensions<ExtensionToolbarBase>(out toolbarExtensionLoadingError)
                    .ToArray();

                Option<System.ComponentModel.Composition.CompositionException> guiExtensionLoadingError;
                extensionGuis = extensionComposer
                    .ComposeExtensions<ExtensionGuiBase>(out guiExtensionLoadingError)
                    .ToArray();

                Option<System.ComponentModel.Composition.CompositionException> menuExtensionLoadingError;
                extensionMenus = extensionComposer
                    .ComposeExtensions<ExtensionMenuBase>(out menuExtensionLoadingError);

                Option<System.ComponentModel.Composition.CompositionException> toolWindowExtensionLoadingError;
                extensionToolWindows = extensionComposer.ComposeExtensions<ExtensionToolWindowBase>(
                    out toolWindowExtensionLoadingError);

                // Only the error options that hold a value are joined, separated by a blank line,
                // and the dialog appears only when at least one exists.
                var errors = new[]
                    {
                        toolbarExtensionLoadingError,
                        guiExtensionLoadingError,
                        menuExtensionLoadingError,
                        toolWindowExtensionLoadingError
                    }
                    .Where(e => e.HasValue)
                    .Select(e => e.Value.ToString())
                    .Separated("\n\n");
                if (!string.IsNullOrEmpty(errors))
                {
                    dialogs.ErrorTopLevel("Failed to initialize extensions", errors);
                }
            });
        }

        /// <summary>
        /// Adapts an extension's toolbar view model to a dock button. The command runs the
        /// extension action through CatchErrors for that extension and reads IsEnabled each time it
        /// is queried.
        /// </summary>
        static MxDockButtonViewModel ToZenranixViewModel(
            ToolbarButtonViewModel viewModel,
            [NotNull] ExtensionToolbarBase @extension)
        {
            var command = new MxDockCommand(
                () => viewModel.Action.CatchErrors(@extension),
                () => viewModel.IsEnabled);
            var result = new MxDockButtonViewModel
            {
                Command = command
            };
            // The button is filled once here, before the subscription, so it has an icon, tooltip
            // and visibility from the start.
            UpdateViewModel();
            // A change to IsEnabled only re-raises CanExecuteChanged. Any other change copies
            // icon, tooltip and visibility again; for example, a Tooltip change also refreshes the
            // icon and visibility.
            viewModel.PropertyChanged += (c, e) =>
            {
                if (e.PropertyName == nameof(viewModel.IsEnabled))
                {
                    command.RaiseCanExecuteChanged();
                }
                else
                {
                    UpdateViewModel();
                }
            };
            return result;

            void UpdateViewModel()
            {
                result.Icon = viewModel.Icon;
                result.ToolTip = viewModel.Tooltip;
                result.IsVisible = viewModel.IsVisible;
            }
        }
    }
}
