/*
 * Shows an orange, 29-pixel banner in the page editor saying that the project's theme settings
 * must be updated before theming works in view mode. The constructor checks whether both Atlas CSS
 * files exist under the project's theme folder. Only then does it use the Atlas wording and add an
 * Update button. Clicking Update converts those CSS files through the theme settings manager and
 * then synchronizes the project's file system.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using SynchronizeMode = Zenranix.Modeler.Main.FileSystems.SynchronizeMode;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
	internal class ThemeSettingsWarning : UserControl
	{
		private readonly IProject project;
		private readonly IThemeSettingsManager themeSettingsManager;
		private readonly Utility.IFileSystem fileSystem;
		private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
		/// <summary>
		/// These paths are relative to the project's theme folder. Both must exist for
		/// HasAtlasTheme to return true, and the same list is handed to the conversion.
		/// </summary>
		private static readonly string[] ATLAS_CSS_FILES =
		{
			"styles/css/lib/lib.css",
			"styles/css/custom/custom.css"
		};

		public ThemeSettingsWarning(
			IProject project,
			IThemeSettingsManager themeSettingsManager,
			Utility.IFileSystem fileSystem,
			IFileSystemPluginRegistry fileSystemPluginRegistry,
			IUrlResolver urlResolver
		)
		{
			this.project = project;
			this.themeSettingsManager = themeSettingsManager;
			this.fileSystem = fileSystem;
			this.fileSystemPluginRegistry = fileSystemPluginRegistry;

			Height = 29;

			var tableLayoutPanel = new TableLayoutPanel
			{
				Dock = DockStyle.Fill,
				ColumnCount = 5,
				RowCount = 1,
				BackColor = ColorTranslator.FromHtml("#F99B1D"),
				ForeColor = Color.White
			};

			// The two 50% columns flank the auto-sized label and button columns, which keeps those
			// two centered.
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.Percent, Width = 50.0f });
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.AutoSize });
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.AutoSize });
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.Percent, Width = 50.0f });

			var hasAtlasTheme = HasAtlasTheme();
			var text =
				hasAtlasTheme ?
					"In order to enable Atlas theming in view mode, we need to update your theme settings." :
					"In order to enable theming in view mode, you need to update your theme settings.";
			var label = new LinkLabel
			{
				Text = $"{text} More info",
				AutoSize = true,
				TextAlign = ContentAlignment.MiddleCenter,
				Dock = DockStyle.Fill,
				LinkColor = Color.White
			};

			var documentationRootUrl = urlResolver.ResolveDocumentationUrl();

			// The link starts after the message and the single space before "More info". For a
			// 10-character text it covers characters 11 to 19.
			label.Links.Add(text.Length + 1, "More info".Length, documentationRootUrl + "howto/ux/configuring-your-theme");
			label.LinkClicked += (s, e) => Process.Start(e.Link.LinkData as string);
			tableLayoutPanel.Controls.Add(label, 1, 0);

			if (hasAtlasTheme)
			{
				var button = new Button { Text = "Update", FlatStyle = FlatStyle.Flat };
				button.Click += (s, e) => ApplyAtlasThemeSettingsConversions();
				tableLayoutPanel.Controls.Add(button, 2, 0);
			}

			Controls.Add(tableLayoutPanel);
		}

		private bool HasAtlasTheme()
		{
			return ATLAS_CSS_FILES
				.Select(cssFile => project.ProjectDir + "/theme/" + cssFile)
				.All(cssFile => fileSystem.FileExists(cssFile));
		}

		private void ApplyAtlasThemeSettingsConversions()
		{
			themeSettingsManager.ApplyCssFilesConversion(project, ATLAS_CSS_FILES);

			// Runs after the conversion, so the synchronization sees the converted files.
			fileSystemPluginRegistry.Synchronize(project, SynchronizeMode.Normal);
		}
	}
}
