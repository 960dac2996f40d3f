/*
 * Gives the page editor's JavaScript the theme CSS of the form's project. It reads lib.css and
 * then custom.css from the theme's styles folder and joins them. A missing file is skipped, so the
 * result is empty when neither exists. Putting custom.css last means its rules win ties in the
 * cascade.
 */
using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.WebPageEditors {
    internal class ModelerApiForPageEditor {
        private readonly FormBase form;
        public ModelerApiForPageEditor(FormBase form) {
            this.form = form;
        }

        [UsedImplicitly]
        public string GetThemeCss() {
            var fileSystem = ServiceLocator.Resolve<IFileSystem>();
            var themeDir = WebUILocations.GetThemeDir(form.GetProject());
            var libCssPath = Path.Combine(themeDir, @"styles\css\lib\lib.css");
            var customCssPath = Path.Combine(themeDir, @"styles\css\custom\custom.css");
            
            var cssContent = "";
            if (fileSystem.FileExists(libCssPath)) 
                cssContent += fileSystem.ReadAllText(libCssPath);
            if (fileSystem.FileExists(customCssPath))
                cssContent += fileSystem.ReadAllText(customCssPath);

            return cssContent;
        }
    }
}
