/*
 * Adds a "Model Share" developer menu with one command, which writes a package file for every
 * microflow in the open project. The files go to shares/<module>/<microflow>.mpk under the project
 * directory. Each microflow is exported inside a progress operation that reports the current
 * microflow and a running count. If no project is open, the command shows a message and stops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Common;
using System.Linq;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing
{
    [Service]
    internal class ModelShareDevMenuProvider : IDevMenuProvider
    {
        private readonly IProjectManager projectManager;
        private readonly IPackageCreator packageCreator;

        public ModelShareDevMenuProvider([NotNull] IProjectManager projectManager, [NotNull] IPackageCreator packageCreator)
        {
            if (projectManager == null)
                throw new ArgumentNullException("projectManager");
            if (packageCreator == null)
                throw new ArgumentNullException("packageCreator");

            this.projectManager = projectManager;
            this.packageCreator = packageCreator;
        }

        public IEnumerable<ToolStripItem> CreateItems()
        {
            // The submenu items are materialised into an array because this ToolStripMenuItem
            // constructor takes an array of items.
            yield return new ToolStripMenuItem("Model Share", null, CreateSubItems().ToArray());
        }

        private IEnumerable<ToolStripItem> CreateSubItems()
        {
            yield return DevMenuPlugin.CreateItem("Generate MPKs for all microflows in this project", Keys.None, GenerateMpks);
        }

        private void GenerateMpks()
        {
            IProject activeProject = projectManager.Project;

            // Project is null when no project is open, so the command stops before collecting
            // anything.
            if (activeProject == null)
            {
                Dialogs.Info("Please open a project first.");
                return;
            }

            // The list is built up front so its Count gives a fixed total for progress reporting.
            List<Microflow> allMicroflows = ProjectUtil.GetDocuments<Microflow>(activeProject, false, false).ToList();

            ProgressUtil.Do(true, false, info =>
            {
                int count = 0;
                foreach (Microflow microflow in allMicroflows)
                {
                    info.ReportMessage(string.Format("Exporting {0}...", microflow.Identifier));
                    
                    // For example, project directory C:\p, module "Main" and microflow "Foo" give
                    // C:\p\shares\Main\Foo.mpk.
                    string path = Path.Combine(activeProject.ProjectDir, "shares", microflow.GetModule().Name, microflow.Name + ".mpk");

                    // ThrowIfNull guards the nullable result of GetDirectoryName. CreateDirectory
                    // makes any missing parent folders and does nothing if they already exist.
                    Directory.CreateDirectory(ObjectUtil.ThrowIfNull(Path.GetDirectoryName(path)));

                    // File.Create replaces any existing file at the path. The using block closes
                    // the file before progress is reported.
                    using (FileStream stream = File.Create(path))
                    {
                        packageCreator.CreatePackage(microflow, stream);
                    }

                    // The pre-increment makes the first report read 1 of N, and the last one N of
                    // N.
                    info.ReportProgress(++count, allMicroflows.Count);
                }
            });
        }
    }
}
