/*
 * Shows a 29-pixel orange banner telling the user their theme settings need updating, with a "More
 * info" link that opens a help page through the shell. At construction it checks whether both
 * Atlas CSS files exist in the project's theme directory, and that result picks the message and
 * decides whether an Update button is added. Clicking Update passes the same CSS file list to the
 * theme settings manager for conversion.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    internal class ThemeSettingsWarning : UserControl
    {
        private readonly IProject project;
        private readonly IThemeSettingsManager themeSettingsManager;
        private readonly IFileSystem fileSystem;

        public ThemeSettingsWarning(IProject project, IThemeSettingsManager themeSettingsManager)
        {
            this.project = project;
            this.themeSettingsManager = themeSettingsManager;
            fileSystem = DIContainer.ServiceLocator.Resolve<IFileSystem>();

            Height = 29;

            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 5, RowCount = 1, BackColor = ColorTranslator.FromHtml("#F99B1D"), ForeColor = Color.White };
            // The two outer 50% columns share the leftover width equally, so the auto-sized link
            // and button in columns 1 and 2 stay centered.
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            // True when either Atlas file is missing; in that case only the generic message is
            // shown and no Update button is added.
            var exceptAtlasAppearance = !HasAtlasTheme();
            const string exceptAtlasAppearanceMessage = "In order to enable theming in view mode, you need to update your theme settings.";
            const string atlasAppearanceMessage = "In order to enable Atlas theming in view mode, we need to update your theme settings.";
            var message = exceptAtlasAppearance ? exceptAtlasAppearanceMessage : atlasAppearanceMessage;
            var helpLink = new LinkLabel
            {
                Text = message + " More info",
                AutoSize = true,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                LinkColor = Color.White
            };

            // Starting at message.Length + 1 skips the joining space, so only the "More info" text
            // is clickable; for a 10-character message the link covers characters 11 through 19.
            helpLink.Links.Add(message.Length + 1, "More info".Length, "https://docs.platform.example/howto/ux/configuring-your-theme");
            helpLink.LinkClicked += (s, e) => Process.Start((string)e.Link.LinkData);
            panel.Controls.Add(helpLink, 1, 0);

            if (!exceptAtlasAppearance)
            {
                var applyChangesLink = new Button { Text = "Update", FlatStyle = FlatStyle.Flat };
                applyChangesLink.Click += (sender, args) => ApplyAtlasThemeSettingsConversions();
                panel.Controls.Add(applyChangesLink, 2, 0);
            }

            Controls.Add(panel);
        }

        private bool HasAtlasTheme()
        {
            // Every listed path must exist; one missing file makes this false.
            return ATLAS_CSS_FILES.Select(cssFile => WebUILocations.GetThemeDirectory(project) + "/" + cssFile).All(cssFile => fileSystem.FileExists(cssFile));
        }

        private void ApplyAtlasThemeSettingsConversions()
        {
            themeSettingsManager.ApplyCssFilesConversion(project, ATLAS_CSS_FILES);
        }

        /// <summary>
        /// Shared by the existence check and the conversion, so both act on the same files.
        /// </summary>
        private static readonly string[] ATLAS_CSS_FILES = { "styles/css/lib/lib.css", "styles/css/custom/custom.css" };
    }
}
