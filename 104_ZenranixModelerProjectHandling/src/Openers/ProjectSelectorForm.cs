/*
 * Builds a fixed-size dialog that lists apps from a ProjectSelectorFormViewModel and offers
 * actions to open, create, import or download. The view model is the data context of the form and
 * of each bound control, so button visibility, list items, list selection and search text all
 * follow it through bindings. Every user action is forwarded to a settable Action property, and a
 * null property turns that action into a no-op. InitializeComponent creates the controls and
 * stores them in fields before BuildLayout places those fields into panels, so that order must be
 * kept.
 */
using System;
using System.Linq.Expressions;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.Search;
using SearchBox = Zenranix.Modeler.Controls.Search.SearchBox;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    // the theming bitmaps, not the namespace Zenranix.Modeler.Images of the enclosing namespace
    using Images = Zenranix.Modeler.Theming.Images;

	public class ProjectSelectorForm : ForceShowForm
	{
		/// <summary>
		/// Assigned once in the constructor; a null argument throws there, so the rest of the class
		/// never sees null.
		/// </summary>
		private readonly ProjectSelectorFormViewModel viewModel;

		private ListViewControl<ProjectSelectorAppInfo> projectListView;
		private Button openAppButton;
		private Button newAppButton;
		/// <summary>
		/// A second "Create New App" button because one Eto control can sit in only one parent;
		/// this one goes in the empty-results layout and shares the click handler with
		/// newAppButton.
		/// </summary>
		private Button newAppButtonSearchResult;
		private Button openLocalAppButton;
		private Button openPrivateAppButton;
		private Button importAppPackageButton;
		private Button downloadStudioProButton;
		private Button goToVersionArchiveButton;
		private SearchBox searchBox;

		/// <summary>
		/// The two panel widths add up to the client width set in InitializeComponent: 223 + 679 =
		/// 902.
		/// </summary>
		private const int ACTION_PANEL_WIDTH = 223;
		private const int APP_PANEL_WIDTH = 679;
		private const int APP_SELECTOR_HEIGHT = 657;
		private const int SEARCH_BOX_WIDTH = 648;
		
		private const int GRID_HEIGHT = 459;
		private const int GRID_COLUMN_APPS_WIDTH = 247;
		private const int GRID_COLUMN_STUDIO_PRO_WIDTH = 153;
		private const int GRID_COLUMN_CURRENT_BRANCH_WIDTH = 203;
		/// <summary>
		/// Also reused as the 15-pixel top padding of the grid panel and the footer, so changing it
		/// moves those too.
		/// </summary>
		private const int GRID_COLUMN_CONTEXT_MENU_WIDTH = 15;

		private const int FOOTER_BUTTON_WIDTH = 186;

		/// <summary>
		/// Filled in by whoever shows the form; each handler below calls its property through ?. so
		/// an unset one does nothing.
		/// </summary>
		public Action<ProjectSelectorAppInfo> OnProjectSelected { get; set; }
		public Action<string> OnSearchTextChanged { get; set; }
		public Action OnNewAppClicked { get; set; }
		public Action OnOpenLocalAppClicked { get; set; }
		public Action OnOpenPrivateAppClicked { get; set; }
		public Action OnImportAppPackageClicked { get; set; }
		public Action OnDownloadStudioProClicked { get; set; }
		public Action OnGoToVersionArchiveClicked { get; set; }
		public Action OnExit { get; set; }

		public ProjectSelectorForm(ProjectSelectorFormViewModel viewModel)
		{
			DataContext = viewModel;
			this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

			// Must run after the field is set, because control building reads
			// viewModel.IsPrivateVersionControlEnabled and hands viewModel to each control as its
			// data context.
			InitializeComponent();
		}
		
		/// <summary>
		/// Creates every control held in a field first and only then calls BuildLayout, whose
		/// Build* methods insert those fields; reversed, they would insert nulls. The private-app
		/// button's visibility is read once here rather than bound, so a later change in the view
		/// model does not show or hide it.
		/// </summary>
		private void InitializeComponent()
		{
			ClientSize = new Size(902, APP_SELECTOR_HEIGHT);
			Title = "Zenranix Studio Pro - Select App";
			Resizable = false;
			Maximizable = false;
			Minimizable = false;
			Style = "DialogWindowStyle";
			ID = GetType().Name;

			openAppButton = BuildButton("Open in Studio Pro", "AppSelectorButtonPrimaryCenteredStyle", FOOTER_BUTTON_WIDTH);
			openAppButton.BindDataContext(b => b.Visible, (ProjectSelectorFormViewModel vm) => vm.IsAppSelected);
			openAppButton.Click += HandleOpenAppButtonClick;

			newAppButton = BuildButtonWithImage("Create New App", "AppSelectorButtonPrimaryStyle", EtoIcons.AppSelectorNewApp);
			newAppButton.Click += HandleNewAppButtonClick;
			
			newAppButtonSearchResult = BuildButtonWithImage("Create New App", "AppSelectorButtonPrimaryStyle", EtoIcons.AppSelectorNewApp);
			newAppButtonSearchResult.Click += HandleNewAppButtonClick;

			openLocalAppButton = BuildButtonWithImage("Open App From Disk...", "AppSelectorButtonSecondaryStyle", EtoIcons.AppSelectorFolder);
			openLocalAppButton.Click += HandleOpenLocalAppButtonClick;

			openPrivateAppButton = BuildButtonWithImage("Open Private App", "AppSelectorButtonSecondaryStyle", EtoIcons.AppSelectorPrivateProject);
			openPrivateAppButton.Click += HandleOpenPrivateAppButtonClick;
			openPrivateAppButton.Visible = viewModel.IsPrivateVersionControlEnabled;

			importAppPackageButton = BuildButtonWithImage("Import App Package...", "AppSelectorButtonSecondaryStyle", EtoIcons.AppSelectorPackage);
			importAppPackageButton.Click += HandleImportAppPackageButtonClick;

			downloadStudioProButton = BuildButtonWithImage("Download Latest Version", "AppSelectorButtonSecondaryStyle", EtoIcons.AppSelectorDownload);
			downloadStudioProButton.Click += HandleDownloadStudioProButtonClick;

			goToVersionArchiveButton = BuildButtonWithImage("Go To Version Archive", "AppSelectorButtonSecondaryStyle", EtoIcons.AppSelectorNavigationMenu);
			goToVersionArchiveButton.Click += HandleGoToVersionArchiveButtonClick;

			searchBox = BuildSearchBox();

			projectListView = BuildProjectListTableLayout();
			projectListView.BindDataContext(lv => lv.SelectedItem, (ProjectSelectorFormViewModel vm) => vm.SelectedApp, DualBindingMode.TwoWay);
			projectListView.BindDataContext(lv => lv.Items, (ProjectSelectorFormViewModel vm) => vm.Apps);

			LoadComplete += (sender, args) => SetLocation();

			Content = BuildLayout();
		}

		/// <summary>
		/// Calls base.Close directly, skipping the override below, so OnExit is not raised.
		/// </summary>
		public void CloseWithoutExit()
		{
			base.Close();
		}

		/// <summary>
		/// Raises OnExit before the window closes, so listeners run while the form still exists.
		/// </summary>
		public override void Close()
		{
			OnExit?.Invoke();
			base.Close();
		}

		private void HandleDownloadStudioProButtonClick(object sender, EventArgs e)
		{
			OnDownloadStudioProClicked?.Invoke();
		}

		private void HandleGoToVersionArchiveButtonClick(object sender, EventArgs e)
		{
			OnGoToVersionArchiveClicked?.Invoke();
		}

		private void HandleOpenLocalAppButtonClick(object sender, EventArgs e)
		{
			OnOpenLocalAppClicked?.Invoke();
		}

		private void HandleOpenPrivateAppButtonClick(object sender, EventArgs e)
		{
			OnOpenPrivateAppClicked?.Invoke();
		}

		private void HandleImportAppPackageButtonClick(object sender, EventArgs e)
		{
			OnImportAppPackageClicked?.Invoke();
		}

		private void HandleNewAppButtonClick(object sender, EventArgs e)
		{
			OnNewAppClicked?.Invoke();
		}

		/// <summary>
		/// Sends the view model's SelectedApp, which the two-way binding keeps equal to the list's
		/// selection; the button is bound to IsAppSelected for visibility, but this handler does no
		/// null check of its own.
		/// </summary>
		private void HandleOpenAppButtonClick(object sender, EventArgs args)
		{
			OnProjectSelected?.Invoke(viewModel.SelectedApp);
		}

		/// <summary>
		/// Marks the event handled, then takes the item from the sender's DataContext; if the
		/// sender is not a Control or its data context is not a ProjectSelectorAppInfo, nothing is
		/// raised.
		/// </summary>
		private void HandleProjectDoubleClick(object sender, MouseEventArgs args)
		{
			args.Handled = true;

			var control = sender as Control;
			if (control != null)
			{
				var appInfo = control.DataContext as ProjectSelectorAppInfo;
				if (appInfo != null)
					OnProjectSelected?.Invoke(appInfo);
			}
		}

		public void ShowLoading()
		{
			projectListView?.ShowLoading();
		}

		public void HideLoading()
		{
			projectListView?.HideLoading();
		}
		
		/// <summary>
		/// Centers the client area on the screen's working area, hooked to LoadComplete so Screen
		/// is known. Example: a 1920x1040 working area at the origin has center (960, 520), and
		/// with ClientSize 902x657 the location comes out near (509, 192).
		/// </summary>
		private void SetLocation()
		{
			Location = Rectangle.FromCenter(Point.Round(Screen.WorkingArea.Center), ClientSize).Location;
		}

		/// <summary>
		/// Passes the view model's SearchText rather than the box's own text; the two-way binding
		/// made in BuildSearchBox keeps the two in step.
		/// </summary>
		private void SearchBoxOnTextChanged(object sender, EventArgs e)
		{
			OnSearchTextChanged?.Invoke(viewModel.SearchText);
		}

		/// <summary>
		/// A single row with two cells: the action menu keeps its own width, and only the project
		/// list cell is scaled.
		/// </summary>
		private TableLayout BuildLayout()
		{
			var layout = new TableLayout();

			var row = new TableRow() {
				ScaleHeight = true,
				Cells =
				{
					new TableCell(BuildActionMenu(), false),
					new TableCell(BuildProjectList(), true),
				},
			};

			layout.Rows.Add(row);

			return layout;
		}

		private Control BuildActionMenu()
		{
			// The minimum height uses ClientSize, already set to 657 in InitializeComponent, so
			// the grey side panel spans the full window height.
			var actionMenuPanel = new Panel
			{
				MinimumSize = new Size(ACTION_PANEL_WIDTH, (ClientSize.Height)),
				BackgroundColor = Styling.APP_SELECTOR_COLORS_BACKGROUND_SECONDARY,
				Padding = new Padding(14),
			};

			var actionMenu = new StackLayout
			{
				Orientation = Orientation.Vertical,
				HorizontalContentAlignment = HorizontalAlignment.Stretch,
				Spacing = 6,
			};

			actionMenu.Items.Add(new StackLayoutItem(BuildLogo(), HorizontalAlignment.Left, false));
			// Fixed-height empty panels add extra gaps on top of the stack's 6-pixel spacing to
			// group the buttons under their labels.
			actionMenu.Items.Add(new StackLayoutItem(new Panel{Height = 7}, false));
			actionMenu.Items.Add(new StackLayoutItem(newAppButton, false));
			actionMenu.Items.Add(new StackLayoutItem(new Panel{Height = 9}, false));
			actionMenu.Items.Add(new StackLayoutItem(new Label{Text = "Open", Style = "AppSelectorLabelStrongStyle", TextAlignment = TextAlignment.Left}, false));
			actionMenu.Items.Add(new StackLayoutItem(openLocalAppButton, false));
			actionMenu.Items.Add(new StackLayoutItem(openPrivateAppButton, false));
			actionMenu.Items.Add(new StackLayoutItem(importAppPackageButton, false));
			actionMenu.Items.Add(new StackLayoutItem(new Panel {Height = 9}, false));
			actionMenu.Items.Add(new StackLayoutItem(new Label {Text = "Studio Pro Versions", Style = "AppSelectorLabelStrongStyle", TextAlignment = TextAlignment.Left}, false));
			actionMenu.Items.Add(new StackLayoutItem(downloadStudioProButton, false));
			actionMenu.Items.Add(new StackLayoutItem(goToVersionArchiveButton, false));
			
			actionMenuPanel.Content = actionMenu;
			
			return actionMenuPanel;
		}

		private Control BuildLogo()
		{
			var logoPanel = new Panel {Padding = new Padding(26, 16, 0, 0)};
			var logoLayout = new StackLayout {HorizontalContentAlignment = HorizontalAlignment.Left};

			var labelName = new Label {Text = "Studio Pro", Style = "AppSelectorLabelTitleStrongStyle"};
			// Text is set once up front and also bound, so the label shows the version immediately
			// and follows later changes.
			var zenranixVersionLabel = new Label {DataContext = viewModel, Text = viewModel.ZenranixVersion, Style = "AppSelectorLabelSubtitleStyle"};
			zenranixVersionLabel.BindDataContext(l => l.Text, (ProjectSelectorFormViewModel vm) => vm.ZenranixVersion);
			
			logoLayout.Items.Add(new StackLayoutItem(labelName, false));
			logoLayout.Items.Add(new StackLayoutItem(new Panel { Height = 3 }, false));
			logoLayout.Items.Add(new StackLayoutItem(zenranixVersionLabel, false));

			logoPanel.Content = logoLayout;
			return logoPanel;
		}

		private Button BuildButtonWithImage(string text, string style, Image icon)
		{
			// The view model as data context lets BindDataContext calls on the button, such as the
			// Visible binding on openAppButton, resolve against it.
			var button = new Button
			{
				DataContext = viewModel,
				
				Style = style,
				Text = text,
				Image = icon,
			};

			return button;
		}

		private Button BuildButton(string text, string style, int width)
		{
			var button = new Button
			{
				DataContext = viewModel,

				Style = style,
				Text = text,
				Width = width,
			};

			return button;
		}

		private StackLayout BuildProjectList()
		{
			var projectListPanel = new StackLayout
			{
				Orientation = Orientation.Vertical,
				BackgroundColor = Styling.APP_SELECTOR_COLORS_BACKGROUND_PRIMARY,
				Width = APP_PANEL_WIDTH
			};

			projectListPanel.Items.Add(new StackLayoutItem(BuildHeader(), false));
			projectListPanel.Items.Add(new StackLayoutItem(BuildSearchRow(), false));
			projectListPanel.Items.Add(new StackLayoutItem(BuildGrid(), false));
			// The footer holding the open button is right-aligned under the grid.
			projectListPanel.Items.Add(new StackLayoutItem(BuildFooter(), HorizontalAlignment.Right, false));

			return projectListPanel;
		}

		private Control BuildHeader()
		{
			var headerPanel = new Panel {Padding = new Padding(32, 30, 0, 0)};
			var headerLayout = new StackLayout {Orientation = Orientation.Vertical, VerticalContentAlignment = VerticalAlignment.Top, Spacing = 3};
			headerLayout.Items.Add(new StackLayoutItem(new Label {Text = "Hey there, Welcome to Studio Pro", Style = "AppSelectorLabelTitleStrongStyle"}, false));
			headerLayout.Items.Add(new StackLayoutItem(new Label {Text = "Select an app to start making.", Style = "AppSelectorLabelSubtitleStyle"}, false));
			headerPanel.Content = headerLayout;
			return headerPanel;
		}

		private Control BuildSearchRow()
		{
			var searchRowPanel = new Panel {Padding = new Padding(32, 13, 0, 0), Width = SEARCH_BOX_WIDTH};
			searchRowPanel.Content = searchBox;
			return searchRowPanel;
		}

		private SearchBox BuildSearchBox()
		{
			// This local shadows the field of the same name; InitializeComponent assigns the
			// returned box to the field.
			var searchBox = new SearchBox
			{
				ID = "FindYourAppsTextBox",
				DataContext = viewModel,
				SearchBoxStyle = "AppSelectorSearchBoxStyle",
				SearchImageStyle = "AppSelectorSearchBoxImagesStyle",
				CloseImageStyle = "AppSelectorSearchBoxImagesStyle",
				PlaceholderText = "Find your apps",
			};

			searchBox.TextBinding.BindDataContext((ProjectSelectorFormViewModel vm) => vm.SearchText, DualBindingMode.TwoWay);
			searchBox.TextChanged += SearchBoxOnTextChanged;

			return searchBox;
		}

		private Control BuildGrid()
		{
			// Fixed at 459 pixels; the list view below the header and the 8-pixel spacer is scaled
			// to take what remains.
			var gridPanel = new Panel
			{
				Height = GRID_HEIGHT,
				Padding = new Padding(24, GRID_COLUMN_CONTEXT_MENU_WIDTH, 0, 0),
			};

			var gridLayout = new StackLayout
			{
				Orientation = Orientation.Vertical,
				Items =
				{
					new StackLayoutItem(BuildGridHeader(), false),
				}
			};
			gridLayout.Items.Add(new StackLayoutItem(new Panel {Height = 8}, false));
			gridLayout.Items.Add(new StackLayoutItem(projectListView, true));
			
			gridPanel.Content = gridLayout;

			return gridPanel;
		}

		private Control BuildGridHeader()
		{
			// Column widths line up with the row cells in BuildListItem: "Apps" 247 = 32 icon +
			// 215 name, "Studio Pro" 153, "Current Branch" 203 = 16 icon + 187 branch. The 8-pixel
			// left padding offsets the header to match the rows.
			var header = new StackLayout
			{
				Orientation = Orientation.Horizontal,
				Padding = new Padding(8, 0, 0, 0),
				Items =
				{
					new StackLayoutItem(BuildPanelWithLabel("Apps", "AppSelectorLabelStrongerStyle", GRID_COLUMN_APPS_WIDTH), false),
					new StackLayoutItem(BuildPanelWithLabel("Studio Pro", "AppSelectorLabelStrongerStyle", GRID_COLUMN_STUDIO_PRO_WIDTH), false),
					new StackLayoutItem(BuildPanelWithLabel("Current Branch", "AppSelectorLabelStrongerStyle", GRID_COLUMN_CURRENT_BRANCH_WIDTH), false),
				}
			};

			return header;
		}

		private Control BuildPanelWithLabel(string text, string style, int width)
		{
			var panel = new Panel { Width = width };
			var label = new Label { Text = text, Style = style };
			panel.Content = label;
			return panel;
		}

		private Control BuildFooter()
		{
			var footer = new StackLayout
			{
				Orientation = Orientation.Horizontal,
				Items = {new StackLayoutItem(openAppButton, HorizontalAlignment.Right, false) },
			};

			var footerPanel = new Panel {Padding = new Padding(0, GRID_COLUMN_CONTEXT_MENU_WIDTH, 14, 0), Content = footer};
			
			return footerPanel;
		}

		private Control BuildListViewEmptyLayout()
		{
			// Scaled empty panels above and below the content center the image, message and button
			// vertically.
			var stack = new StackLayout
			{
				Orientation = Orientation.Vertical,
				HorizontalContentAlignment = HorizontalAlignment.Stretch,
				Items =
				{
					new StackLayoutItem(new Panel(), true),
				}
			};
			stack.Items.Add(new StackLayoutItem(new Panel {
				Content = new ImageView {Image = Images.NoResults, Width = 128, Height = 128,},
			}, HorizontalAlignment.Center, false));
			stack.Items.Add(new StackLayoutItem(new Panel {
				Content = new Label {
					Text = "No app(s) with that name, you can create an app by clicking on this button.",
					TextAlignment = TextAlignment.Center,
					Wrap = WrapMode.Word,
					Width = 300,
					Style = "AppSelectorLabelSubtitleStyle",
				}
			}, HorizontalAlignment.Center, false));
			stack.Items.Add(new StackLayoutItem(new Panel
			{
				Padding = new Padding(0, 8, 0, 0),
				Width = 200,
				Height = 100,
				Content = new StackLayout
				{
					Orientation = Orientation.Horizontal,
					HorizontalContentAlignment = HorizontalAlignment.Center,
					Items =
					{
						new StackLayoutItem(new Panel{Content = new ImageView {Image = Images.Arrow, Width = 64, Height = 64}}, VerticalAlignment.Top, false),
						new StackLayoutItem(newAppButtonSearchResult, VerticalAlignment.Center, false),
					}
				}
			}, HorizontalAlignment.Center, false));
			stack.Items.Add(new StackLayoutItem(new Panel(), true));

			var emptyPanel = new Panel();
			emptyPanel.Content = stack;

			return emptyPanel;
		}

		private ListViewControl<ProjectSelectorAppInfo> BuildProjectListTableLayout()
		{
			// BuildListItem is called to build a row control for each app;
			// BuildListViewEmptyLayout is supplied as the builder for the empty state.
			var listView = new ListViewControl<ProjectSelectorAppInfo>(BuildListItem){
				DataContext = viewModel,
				EmptyLayoutBuilder = BuildListViewEmptyLayout,
				ItemStyle = "AppSelectorListItemStyle",
				ItemHoverStyle = "AppSelectorListItemHoverStyle",
				ItemSelectedStyle = "AppSelectorListItemSelectedStyle",
				BackgroundColor = Styling.APP_SELECTOR_COLORS_BACKGROUND_PRIMARY
			};
			listView.ItemDoubleClick += HandleProjectDoubleClick;

			return listView;
		}

		private Control BuildListItem(ProjectSelectorAppInfo appInfo)
		{
			var imageLayout = new PixelLayout 
			{
				Width = 32,
			};

			imageLayout.Add(new ImageView{
				Image = appInfo.ProjectIcon,
				Height = 32,
				Width = 32
			}, 0, 0);
			// Added at the same 0,0 spot after the project icon, so the downloaded marker is drawn
			// on top of it.
			if (appInfo.IsDiskProject)
			{
				imageLayout.Add(new ImageView{
					Image = EtoIcons.AppSelectorDownloaded,
					Height = 32,
					Width = 32
				}, 0, 0);
			}
			
			var imagePanel = new Panel{Content = imageLayout};

			var appNamePanel = new Panel {Padding = new Padding(8, 7, 0, 0)};
			appNamePanel.Width = 215;
			// Names longer than 20 characters are shortened by StringUtil.TruncateWithEllipsis so
			// they fit the 215-pixel cell.
			var appNameLabel = new Label{
				Text = StringUtil.TruncateWithEllipsis(appInfo.Name, 20),
				Style = "AppSelectorLabelStyle",
			};
			appNamePanel.Content = appNameLabel;

			var studioProVersionPanel = new Panel { Padding = new Padding(0, 7, 0, 0) };
			studioProVersionPanel.Width = GRID_COLUMN_STUDIO_PRO_WIDTH;
			// This column always shows "-"; no field of appInfo feeds it.
			var studioProVersionLabel = new Label {
				Text = "-",
			    Style = "AppSelectorLabelStyle",
			};
			studioProVersionPanel.Content = studioProVersionLabel;

			var versionControlSystemIconPanel = new Panel
			{
				Padding = new Padding(0, 8, 0, 0),
				Content = new ImageView {
					Image = appInfo.VersionControlSystemIcon,
					Height = 16,
					Width = 16
				}
			};

			var branchNamePanel = new Panel {Padding = new Padding(8, 7, 0, 0)};
			// 187 pixels, which with the 16-pixel version-control icon before it fills the
			// 203-pixel "Current Branch" header column.
			branchNamePanel.Width = 185 + 2;
			var branchNameLabel = new Label{
				Text = StringUtil.TruncateWithEllipsis(appInfo.BranchName, 20),
				Style = "AppSelectorLabelStyle",
			};
			branchNamePanel.Content = branchNameLabel;

			var contextMenuButtonPanel = new Panel { Padding = new Padding(0, 7, 0, 0) };
			contextMenuButtonPanel.Width = GRID_COLUMN_CONTEXT_MENU_WIDTH;
			var contextMenuButtonLabel = new Label {
				Text = "…",
			    Style = "AppSelectorLabelStyle",
			};
			contextMenuButtonPanel.Content = contextMenuButtonLabel;

			return new StackLayout
			{
				Orientation = Orientation.Horizontal,
				Items =
				{
					new StackLayoutItem(imagePanel, false),
					new StackLayoutItem(appNamePanel, false),
					new StackLayoutItem(studioProVersionPanel, false),
					new StackLayoutItem(versionControlSystemIconPanel, false),
					new StackLayoutItem(branchNamePanel, false),
					new StackLayoutItem(contextMenuButtonPanel, false),
				},
			};
		}
	}
}
