/*
 * A service plugin that, on Init, loads the page template project from PageTemplates.mpr in the
 * application's base directory and exposes it as Project. Loading checks that the file exists,
 * then checks the file's stored product version, and only then opens it. Each failed step throws,
 * so Project is set only when all three steps succeed.
 */
using System.IO;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    [Service]
    class PageTemplateProjectLoader : GuiPluginBase, IPageTemplateProjectLoader
    {
        public Project Project { get; private set; }

        public override void Init()
        {
            var filePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PageTemplates.mpr");
            Project = LoadProject(filePath);
        }

        private static Project LoadProject(string projectFilePath)
        {
            if (!File.Exists(projectFilePath))
            {
                throw new FileNotFoundException("File " + projectFilePath + " could not be found.");
            }

            var result = CheckVersion(projectFilePath);
            if (!result.Successful)
            {
                throw new FileLoadException("The version check for " + projectFilePath + " failed.", result.ErrorMessage);
            }

            try
            {
                // Only a StorageException is wrapped in a FileLoadException; any other exception
                // from loading propagates unchanged.
                return Database.Do(projectFilePath, false, db => db.Load<Project>(null, true));
            }
            catch (StorageException e)
            {
                throw new FileLoadException("File " + projectFilePath + " could not be read successfully.", e);
            }
        }

        private static Result CheckVersion(string projectFilePath)
        {
            // If the metadata can't be read, that failure is passed on without a value and the
            // version comparison is skipped.
            var metadata = projectFilePath.RetrieveMetadata();
            if (metadata.Failed)
            {
                return metadata.WithoutValue();
            }

            return ModelerVersion.CheckProjectVersion(metadata.Value.ProductVersion);
        }
    }
}
