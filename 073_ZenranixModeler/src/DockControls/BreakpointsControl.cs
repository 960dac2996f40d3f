/*
 * Lists the breakpoints stored in the modeler settings under the open project's file path, and
 * links each one to the microflow object whose ID equals its ContainerID. Project open, close,
 * structure change and content changes of MicroflowBase documents all lead to Rebuild. Rebuild
 * refills containerDict by walking every microflow document of every module, removes stored
 * breakpoints whose container was not found, and then makes the grid re-read its rows through
 * GetBreakpoints. Grid columns and tool buttons look up containers through containerDict, so they
 * depend on the last Rebuild. In dev mode the list can also be exported to, or imported from, a
 * JSON file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Newtonsoft.Json;
using ReadOnlyCellMarkMode = Zenranix.Modeler.Utility.Grids.ReadOnlyCellMarkMode;

namespace Zenranix.Modeler.DockControls
{
    public partial class BreakpointsControl : ModelerDockControl
    {
        /// <summary>
        /// Maps a container object ID to the object found in the project. Only BuildContainerDict
        /// fills it and it holds at most one entry per ID.
        /// </summary>
        private readonly Dictionary<Guid, IMicroflowObject> containerDict;
        private readonly IDevSettingsProvider devSettingsProvider;
        private readonly ModelerSettings modelerSettings;

        /// <summary>
        /// Set when a project opens and set to null when it closes. Rebuild and GetBreakpoints
        /// treat null as having no project.
        /// </summary>
        private IProject Project { get; set; }

        public BreakpointsControl()
        {
            devSettingsProvider = ServiceLocator.Resolve<IDevSettingsProvider>();
            // The settings object is read once here, so every later breakpoint read and write goes
            // through this same instance.
            modelerSettings = ServiceLocator.Resolve<IModelerSettingsManager>().Settings;

            InitializeComponent();

            this.containerDict = new Dictionary<Guid, IMicroflowObject>();
        }

        /// <summary>
        /// base.Init sets DockControlContainer and subscribes to the project events before the grid
        /// is configured.
        /// </summary>
        public override void Init(IDockControlContainer container)
        {
            base.Init(container);

            InitUI();
        }

        public void InitUI()
        {
            // The grid gets its rows from GetBreakpoints each time it rebuilds. A breakpoint with
            // no entry in containerDict shows empty Element, Microflow/Nanoflow and Module cells.
            grdBreakpoints.Init<Breakpoint>(GetBreakpoints, config =>
            {
                config.MultiSelect = true;
                config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.None;

                config.AddImageColumn("", 20, b => b.GetImage()).FixedWidth(true);
                // Ticking the box calls SetEnabled on the breakpoint rather than assigning Enabled
                // directly.
                config.AddCheckBoxColumn("", 24, b => b.Enabled)
                    .Set((b, v) => { b.SetEnabled(v); }).FixedWidth(true);
                config.AddTextColumn("Element", 20, b =>
                {
                    var container = GetContainer(b);
                    return container != null ? container.TypeAndName(false, true) : "";
                });
                config.AddTextColumn("Microflow/Nanoflow", 20, b =>
                {
                    var container = GetContainer(b);
                    return container != null ? container.GetMicroflow().Name : "";
                });
                config.AddTextColumn("Module", 20, b =>
                {
                    var container = GetContainer(b);
                    return container != null ? container.GetModule().Name : "";
                });
                config.AddTextColumn("Condition", 20, b => b.Condition?.ToString() ?? "");

                config.AddToolEditButton(GoToBreakpoint, "Edit", null).Caption("Open microflow/nanoflow").Image(Icons.Running);
                // GetContainer returns null when the breakpoint's container is not in
                // containerDict, and EditCondition receives that null.
                config.AddToolEditButton(b => b.EditCondition(GetContainer(b)), "Edit", null).Caption("Edit condition").DefaultButton(false);
                config.AddToolDeleteManyButton(DeleteBreakpoints);

                // Dev mode is checked once, when InitUI runs, so turning it on later does not add
                // these buttons.
                if (devSettingsProvider.IsDevModeEnabled)
                {
                    config.AddToolSeparator();
                    config.AddToolCustomManyButton("Export", ExportBreakpoints, null);
                    config.AddToolCustomManyButton("Import", ImportBreakpoints, null);
                }
            });
        }

        /// <summary>
        /// The public Notify methods call the same handlers that the base class calls for project
        /// events.
        /// </summary>
        public void NotifyProjectOpened(IProject project)
        {
            ProjectOpened(project);
        }

        public void NotifyProjectClosed(IProject project)
        {
            ProjectClosed(project);
        }

        public void NotifyProjectStructureChanged()
        {
            ProjectStructureChanged();
        }

        public IMicroflowObject GetContainer(Guid containerID)
        {
            return containerDict.GetOrDefault(containerID);
        }

        /// <summary>
        /// The selection argument is not used. Confirmation is asked only when the project already
        /// has breakpoints. The imported list replaces the contents of the stored settings list in
        /// place, and Rebuild then removes any imported breakpoint whose container does not exist
        /// in this project.
        /// </summary>
        private void ImportBreakpoints(List<Breakpoint> ignoreMe)
        {
            var breakpoints = modelerSettings.GetBreakpoints(Project.FilePath);

            if (breakpoints.Count > 0 && !Dialogs.AskConfirmation("Existing breakpoints will be deleted. Are you sure?"))
            {
                return;
            }

            var filename = Dialogs.OpenFile("Select Breakpoints file", "Breakpoint files (*.brk)|*.brk", null);
            if (filename != null)
            {
                var json = File.ReadAllText(filename);
                var importedBreakpoints = new List<Breakpoint>();
                // PopulateObject fills the empty list from the JSON array in the file.
                JsonConvert.PopulateObject(json, importedBreakpoints);
                breakpoints.Clear();
                breakpoints.AddRange(importedBreakpoints);

                Rebuild();
            }
        }

        /// <summary>
        /// Writes the whole stored list for the project as JSON, whatever is selected in the grid.
        /// </summary>
        private void ExportBreakpoints(List<Breakpoint> ignoreMe)
        {
            var filename = Dialogs.SaveFile("Breakpoints file", "Breakpoint files (*.brk)|*.brk", "breakpoints.brk");
            if (filename != null)
            {
                var breakPoints = modelerSettings.GetBreakpoints(Project.FilePath);
                File.WriteAllText(filename, JsonConvert.SerializeObject(breakPoints));
            }
        }

        internal IMicroflowObject GetContainer(Breakpoint breakpoint)
        {
            return containerDict.GetOrDefault(breakpoint.ContainerID);
        }

        protected override void ProjectOpened(IProject openedProject)
        {
            Project = openedProject;
            Rebuild();
        }

        protected override void ProjectStructureChanged()
        {
            Rebuild();
        }

        /// <summary>
        /// Only MicroflowBase documents are searched by BuildContainerDict, so other document
        /// changes cannot affect the mapping.
        /// </summary>
        protected override void DocumentContentsChanged(IDocument document, bool onlyVisualChanges)
        {
            if (document is MicroflowBase)
            {
                Rebuild();
            }
        }

        protected override void ProjectClosed(IProject closedProject)
        {
            Project = null;
            Rebuild();
        }

        /// <summary>
        /// containerDict must be rebuilt before the grid, because the grid's column functions read
        /// it while the rows are refreshed.
        /// </summary>
        private void Rebuild()
        {
            if (Project == null)
            {
                Clear();
                return;
            }

            BuildContainerDict();
            grdBreakpoints.Rebuild();
        }

        private void BuildContainerDict()
        {
            // The dictionary is cleared first, so an empty breakpoint list leaves it empty after
            // the early return.
            containerDict.Clear();

            var breakpoints = GetBreakpoints().ToList();

            if (!breakpoints.Any())
            {
                return;
            }

            var validBreakpoints = new List<Breakpoint>();

            // All module categories are searched, so breakpoints in system and app store modules
            // are kept too.
            foreach (var module in Project.GetModules(ModuleCategory.SystemAndAppStoreAndUser))
            {
                foreach (var document in module.GetDocuments<MicroflowBase>(false))
                {
                    document.ForeachObjectDo(null, obj =>
                    {
                        // Only the first breakpoint with a matching ContainerID is taken. A second
                        // breakpoint with the same ID is never added to validBreakpoints.
                        var breakpoint = breakpoints.FirstOrDefault(b => b.ContainerID == obj.ID);
                        if (breakpoint != null)
                        {
                            // If an object with the same ID is visited again, the first mapping is
                            // kept and the breakpoint is not counted twice.
                            if (!containerDict.ContainsKey(breakpoint.ContainerID))
                            {
                                containerDict.Add(breakpoint.ContainerID, obj);
                                validBreakpoints.Add(breakpoint);
                            }
                        }
                    });
                }
            }

            // Example: 3 breakpoints are stored and 2 containers are found, so the counts differ
            // and Remove is called for the one that is not in validBreakpoints.
            if (!validBreakpoints.Count.Equals(breakpoints.Count))
            {
                // remove invalid breakpoints
                breakpoints
                    .Except(validBreakpoints)
                    .ToList()
                    .ForEach(b => b.Remove());
            }
        }

        /// <summary>
        /// Returns the list stored in the settings, not a copy, so Import and Export change and
        /// read the real data. Without a project it returns a new empty list.
        /// </summary>
        private IEnumerable<Breakpoint> GetBreakpoints()
        {
            if (Project != null)
            {
                return modelerSettings.GetBreakpoints(Project.FilePath);
            }

            return new List<Breakpoint>();
        }

        /// <summary>
        /// The grid is rebuilt while Project is null, so it reads an empty list.
        /// </summary>
        private void Clear()
        {
            this.grdBreakpoints.Rebuild();
            this.containerDict.Clear();
        }

        /// <summary>
        /// Opens the microflow or nanoflow that holds the container and focuses that object. It
        /// does nothing if the container was not found in the last Rebuild.
        /// </summary>
        private void GoToBreakpoint(Breakpoint breakpoint)
        {
            var container = containerDict.GetOrDefault(breakpoint.ContainerID);
            if (container != null)
                container.GetMicroflow().Edit(new FocusInfo(container, true), false);
        }

        /// <summary>
        /// Calls Remove on each selected breakpoint; it does not call Rebuild.
        /// </summary>
        private static void DeleteBreakpoints(List<Breakpoint> selection)
        {
            selection.ForEach(b => b.Remove());
        }
    }
}
