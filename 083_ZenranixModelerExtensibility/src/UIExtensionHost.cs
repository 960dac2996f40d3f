using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Extension.Loader;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;
using Zenranix.StudioPro.ExtensionsAPI.UI.TopBar;
using ApiLocalizableString = Zenranix.StudioPro.ExtensionsAPI.Localization.LocalizableString;
using MenuItemViewModel = Zenranix.Modeler.Controls.Menus.MenuItemViewModel;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The IDE's places for the UI extensions' menus (MenuBarExtension: the main menu), top-bar buttons (TopBarExtension:
    /// the dock's buttons) and panes (DockablePaneExtension: the dock's tool windows), as 037's loader places the older
    /// extensions'. An extension's actions run as 037's do (ExtensionUtils.CatchErrors). The places are taken from the
    /// container when an extension needs them.
    /// </summary>
    [Service]
    internal class UIExtensionHost : IUIExtensionHost
    {
        private readonly IContainer container;
        private readonly IGuiThreadExecutor guiThreadExecutor;

        /// <summary>
        /// What takes away what each extension added.
        /// </summary>
        private readonly Dictionary<ExtensionBase, Action> removals = new Dictionary<ExtensionBase, Action>();

        public UIExtensionHost(IContainer container, IGuiThreadExecutor guiThreadExecutor)
        {
            this.container = container;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public void Add(IEnumerable<ExtensionBase> extensions) => guiThreadExecutor.Execute(() =>
        {
            foreach (var extension in extensions)
            {
                var removal = extension switch
                {
                    MenuBarExtension menuBar => AddMenus(menuBar),
                    TopBarExtension topBar => AddButtons(topBar),
                    DockablePaneExtension pane => AddPane(pane),
                    _ => null
                };
                if (removal != null)
                    removals[extension] = removal;
            }
        });

        public void Remove(IEnumerable<ExtensionBase> extensions) => guiThreadExecutor.Execute(() =>
        {
            foreach (var extension in extensions)
            {
                if (removals.TryGetValue(extension, out var removal))
                {
                    removals.Remove(extension);
                    removal();
                }
            }
        });

        /// <summary>
        /// The first caption of an item's PlaceUnder names a menu of the main menu, the others the items it goes under, by
        /// their text ('&amp;' aside); what names no menu of the IDE, or nothing, goes under the Extensions menu. An item goes
        /// after the sibling its PlaceAfter names, else last. The menu bar is built again as items come and go.
        /// </summary>
        private Action AddMenus(MenuBarExtension extension)
        {
            var mainMenu = container.Resolve<IMainMenuViewModel>();
            var added = new List<(IMenuItemViewModel Parent, IMenuItemViewModel Item)>();
            foreach (var menu in extension.GetMenus())
            {
                var topLevelMenus = Enum.GetValues(typeof(TopLevelMenu)).Cast<TopLevelMenu>()
                    .Where(m => menu.PlaceUnder.Count > 0 && SameText(m.GetLocalizedCaption().OriginalValue, menu.PlaceUnder[0])).ToList();
                var menuId = topLevelMenus.DefaultIfEmpty(TopLevelMenu.Extensions).First().ToString();
                IMenuItemViewModel parent = null;
                foreach (var caption in menu.PlaceUnder.Skip(topLevelMenus.Count > 0 ? 1 : 0))
                    parent = (parent?.MenuItems ?? mainMenu.MenuItems.Where(i => i.MenuId == menuId)).First(i => SameText(i.LocalizableText.OriginalValue, caption));
                var siblings = (parent?.MenuItems ?? mainMenu.MenuItems.Where(i => i.MenuId == menuId)).ToList();
                var after = menu.PlaceAfter is { } placeAfter ? siblings.FirstOrDefault(i => SameText(i.LocalizableText.OriginalValue, placeAfter)) : null;
                var position = after?.Position + 0.5 ?? siblings.Select(i => i.Position).DefaultIfEmpty(0).Max() + 1;

                var item = menu as StudioPro.ExtensionsAPI.UI.Menu.MenuItemViewModel;
                var viewModel = new MenuItemViewModel(menuId, position, ToLocalizableString(menu.Caption),
                    () => ExtensionUtils.CatchErrors(() => item?.Action(), extension), new List<IMenuItemViewModel>(), menu.IsEnabled,
                    item?.ShortcutKey ?? Keys.None, menu.Separator.HasFlag(MenuSeparator.Before), menu.Separator.HasFlag(MenuSeparator.After));
                ((System.ComponentModel.INotifyPropertyChanged)menu).PropertyChanged += (_, _) =>
                {
                    viewModel.LocalizableText = ToLocalizableString(menu.Caption);
                    viewModel.IsEnabled = menu.IsEnabled;
                };

                if (parent == null)
                    mainMenu.RegisterMenuItemViewModels(new[] { viewModel });
                else
                    parent.MenuItems = parent.MenuItems.Append(viewModel).ToList();
                added.Add((parent, viewModel));
            }

            return () =>
            {
                foreach (var (parent, item) in Enumerable.Reverse(added))
                {
                    if (parent == null)
                        mainMenu.UnregisterMenuItemViewModels(new[] { item });
                    else
                        parent.MenuItems = parent.MenuItems.Where(i => i != item).ToList();
                }
            };
        }

        private static bool SameText(string text, ApiLocalizableString caption) =>
            string.Equals(text.Replace("&", ""), caption.OriginalString?.Replace("&", ""), StringComparison.OrdinalIgnoreCase);

        private static Internationalization.LocalizableString ToLocalizableString(ApiLocalizableString text) =>
            new Internationalization.LocalizableString(text.OriginalString, text.LocalizedString);

        /// <summary>
        /// The buttons go into the top bar at their Position, as 037's loader makes its buttons.
        /// </summary>
        private Action AddButtons(TopBarExtension extension)
        {
            var buttons = container.Resolve<IMxDockViewModel>().ButtonViewModels;
            var added = new List<MxDockButtonViewModel>();
            foreach (var button in extension.GetButtons())
            {
                var command = new MxDockCommand(() => ExtensionUtils.CatchErrors(() => button.Action(), extension), () => button.IsEnabled);
                var viewModel = new MxDockButtonViewModel { Command = command };
                void Update()
                {
                    viewModel.Icon = ToImage(button.Icon);
                    viewModel.ToolTip = button.Tooltip;
                    viewModel.IsVisible = button.IsVisible;
                }
                Update();
                ((System.ComponentModel.INotifyPropertyChanged)button).PropertyChanged += (_, e) =>
                {
                    if (e.PropertyName == nameof(button.IsEnabled))
                        command.RaiseCanExecuteChanged();
                    else
                        Update();
                };
                buttons.Insert(Math.Min(Math.Max(button.Position, 0), buttons.Count), viewModel);
                added.Add(viewModel);
            }

            return () => added.ForEach(button => buttons.Remove(button));
        }

        private static Eto.Drawing.Image ToImage(StudioProImage image) =>
            ImageBytes(image) is { } bytes ? new Eto.Drawing.Bitmap(new System.IO.MemoryStream(bytes)) : null;

        /// <summary>
        /// An image of an extension: a file, or a resource of its assembly; null when there is none.
        /// </summary>
        internal static byte[] ImageBytes(StudioProImage image)
        {
            using var stream = image?.FilePath != null ? System.IO.File.OpenRead(image.FilePath) : image?.Assembly?.GetManifestResourceStream(image.ResourceName);
            if (stream == null)
            {
                return null;
            }

            var bytes = new System.IO.MemoryStream();
            stream.CopyTo(bytes);
            return bytes.ToArray();
        }

        /// <summary>
        /// A hidden tool window of the pane's Id at its initial position. Each time it is shown the extension opens the pane
        /// (its view model's title is the window's; a web view pane gets the IDE's web view, one of controls shows them), and
        /// each time it is hidden the pane is told it closed (OnClosed).
        /// </summary>
        private Action AddPane(DockablePaneExtension extension)
        {
            var dock = container.Resolve<IDockControlViewModel>();
            var view = new ToolWindowControl();
            var content = new PaneContentViewModel();
            dock.RegisterToolWindow(view, content, extension.Id, extension.Id,
                (DefaultDockPosition)Enum.Parse(typeof(DefaultDockPosition), extension.InitialPosition.ToString()), 200, false, 0, 99);
            var toolWindow = content.ToolWindowViewModel;
            DockablePaneViewModelBase pane = null;
            toolWindow.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName != nameof(IToolWindowViewModel.IsVisible) || toolWindow.IsVisible == (pane != null))
                    return;
                if (pane != null)
                {
                    var closed = pane;
                    pane = null;
                    closed.OnClosed?.Invoke();
                    return;
                }

                pane = extension.Open();
                var opened = pane;
                ((System.ComponentModel.INotifyPropertyChanged)opened).PropertyChanged += (_, _) => content.Title = opened.Title;
                content.Title = opened.Title;
                switch (opened)
                {
                    case WebViewDockablePaneViewModel webViewPane:
                        var webView = new WebViewAdapter();
                        view.Content = webView;
                        webViewPane.InitWebView(webView);
                        break;
                    case DockablePaneViewModel controlsPane:
                        var layout = new StackLayout { HorizontalContentAlignment = HorizontalAlignment.Stretch };
                        void ShowControls()
                        {
                            layout.Items.Clear();
                            foreach (var control in controlsPane.Controls)
                                layout.Items.Add(control);
                        }
                        ShowControls();
                        controlsPane.Controls.CollectionChanged += (_, _) => ShowControls();
                        view.Content = layout;
                        break;
                }
            };

            return () =>
            {
                toolWindow.IsVisible = false;
                dock.UnregisterToolWindow(toolWindow);
            };
        }

        private class PaneContentViewModel : ToolWindowContentViewModelBase
        {
        }
    }
}
