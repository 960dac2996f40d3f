/*
 * Keeps the list of selectable theme packages: '(Default)' first, then the base name of each zip
 * file in a theme directory.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using System.IO;

namespace Zenranix.Modeler.WebUI.Themes
{
    public class ThemePackageManager
    {
        private readonly List<string> themes;

        public ThemePackageManager()
        {
            themes = new List<string> { "(Default)" };
        }
        public ReadOnlyList<string> Themes => themes.ReadOnly();

        public void Refresh(string themeDir)
        {
            themes.Clear();
            themes.Add("(Default)");
            try
            {
                // Any error while reading the directory, such as a missing folder, is swallowed
                // and leaves only '(Default)' in the list.
                foreach (var fullPath in Directory.GetFiles(themeDir, "*.zip"))
                {
                    string filePath = Path.GetFileNameWithoutExtension(fullPath);
                    // A file named '(Default).zip' is skipped so that the default entry never
                    // appears twice.
                    if (filePath != "(Default)")
                    {
                        themes.Add(filePath);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
