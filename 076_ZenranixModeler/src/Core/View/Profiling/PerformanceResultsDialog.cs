/*
 * Shows recorded performance measurements as a tree and can export them as a plain-text report.
 * The measurements come either from the running instance's current log or from a log file the user
 * browses to. A single PerformanceLogFileData object holds the loaded sessions and the chosen
 * session, and the source radio buttons, the browse button and the session combo box all replace
 * or mutate it. Choosing a session rebuilds ResultNodes through GetResultNodes, which the results
 * tree reads. GenerateReport builds the same nodes again, walks them into indented text, writes a
 * temporary .txt file and opens it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Core.View.Profiling;

internal class PerformanceResultsDialog : DefaultFormSpec
{
    private readonly IFileSystem fileSystem;
    private readonly IProcessRunner processRunner;
    private readonly IPerformanceLogFileManager performanceLogFileManager;
    private readonly IDialogs dialogs;

    public PerformanceResultsDialog(
        IFileSystem fileSystem,
        IProcessRunner processRunner,
        IPerformanceLogFileManager performanceLogFileManager,
        IDialogs dialogs)
    {
        this.fileSystem = fileSystem;
        this.processRunner = processRunner;
        this.performanceLogFileManager = performanceLogFileManager;
        this.dialogs = dialogs;

        // The dialog starts on the current instance's log. The first session is preselected only
        // when the log has sessions. Otherwise ResultNodes keeps its empty initializer and the
        // tree starts blank.
        SelectedLogFileData = performanceLogFileManager.GetCurrentLogFile();
        performanceLogFileManager.ReadLogFile(SelectedLogFileData);
        if (SelectedLogFileData.Sessions.Any())
        {
            SelectedLogFileData.SelectedSession = SelectedLogFileData.Sessions.First();
            ResultNodes = GetResultNodes();
        }
    }

    public override string Title => "Performance Measurement Results";

    public override int Width => 1000;

    /// <summary>
    /// ThisInstance has no Description attribute, so only the Path option carries a custom label.
    /// </summary>
    private enum LogFileSource
    {
        ThisInstance,
        [Description("Log file")]
        Path
    }

    private LogFileSource selectedLogFileSource;

    private MeasurementTreeElement selectedElement;

    /// <summary>
    /// Changing the source swaps the whole data object. ThisInstance rereads the current log, while
    /// Path starts from an empty object until a file is browsed. The tree is then emptied and is
    /// only filled again when a session is picked in the combo box. Assigning the current value
    /// again does nothing.
    /// </summary>
    private LogFileSource SelectedLogFileSource
    {
        get => selectedLogFileSource;
        set
        {
            if (selectedLogFileSource != value)
            {
                selectedLogFileSource = value;
                if (selectedLogFileSource == LogFileSource.ThisInstance)
                {
                    SelectedLogFileData = performanceLogFileManager.GetCurrentLogFile();
                    performanceLogFileManager.ReadLogFile(SelectedLogFileData);
                }
                else
                {
                    SelectedLogFileData = new PerformanceLogFileData();
                }
                ResultNodes = [];
            }
        }
    }

    private PerformanceLogFileData SelectedLogFileData { get; set; }

    /// <summary>
    /// Identifies a tree row. Category rows use -1 as the measurement id.
    /// </summary>
    private record MeasurementTreeElement(int CategoryId, int MeasurementId)
    {
        public int CategoryId { get; init; } = CategoryId;
        public int MeasurementId { get; init; } = MeasurementId;
    }

    /// <summary>
    /// Category rows set Category and use -1 for Id and Milliseconds. Measurement rows set
    /// Description and Milliseconds instead.
    /// </summary>
    private class MeasurementTreeNode(MeasurementTreeElement element, string label) : Node<MeasurementTreeElement>(element, label, null)
    {
        public string Category
        {
            get;
            init;
        }

        public int Id
        {
            get;
            init;
        }

        public string Description
        {
            get;
            init;
        }

        public int Milliseconds
        {
            get;
            init;
        }
    }

    private class MeasurementTreeItemViewModel : TreeItemViewModel
    {
        public string Category { get; set; }

        public string Id { get; set; }

        public string Description { get; set; }
        public string Milliseconds { get; set; }

        /// <summary>
        /// The value -1 acts as a "no value" marker and is shown as an empty cell. For example, a
        /// category row with Id -1 and Milliseconds -1 shows only its category name.
        /// </summary>
        public override void Init(INode<object> node)
        {
            var performanceMeasurement = (MeasurementTreeNode)node;
            Category = performanceMeasurement.Category;
            Id = performanceMeasurement.Id > -1 ? performanceMeasurement.Id.ToString() : "";
            Description = performanceMeasurement.Description;
            Milliseconds = performanceMeasurement.Milliseconds > -1 ? performanceMeasurement.Milliseconds.ToString() : "";
        }
    }

    private List<MeasurementTreeNode> ResultNodes {get; set;} = [];

    public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
    {
        // GenerateReport reads SelectedSession without a null check, so the button is only enabled
        // while a session is selected.
        yield return new ActionButton("Generate Report…", GenerateReport).Enabled(SelectedLogFileData.SelectedSession != null);
        yield return new CloseButton();
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        var sourceGroup = grp.AddGroupBox("Measurement Source");
        sourceGroup.AddRadioButtonsEnum<LogFileSource>("Source", false, null)
            .Get(() => SelectedLogFileSource)
            .Set(value => SelectedLogFileSource = value)
            .ShowLabel(false);

        // The path text box and browse button appear only for the log-file source. The text box
        // has no setter, so the path changes only through Browse.
        if (SelectedLogFileSource == LogFileSource.Path)
        {
            var pathTable = sourceGroup.AddTable();
            pathTable.AddColumn(ColumnWidth.AutoExpand)
                .AddTextBox("Log file")
                .Get(() => SelectedLogFileData.LogFilePath)
                .ShowLabel(false);
            pathTable.AddColumn(ColumnWidth.Spacing);
            pathTable.AddColumn(ColumnWidth.SizeToContent)
                .AddButton("Browse…", () => BrowseForLogFile(SelectedLogFileData));
        }
        
        // Falls back to an empty list so that the combo box still builds if the data object is
        // null. Picking a session is what rebuilds the result tree.
        sourceGroup.AddComboBox("Session", SelectedLogFileData?.Sessions ?? [], session => session.ToString())
            .Get(() => SelectedLogFileData.SelectedSession)
            .Set(value =>
            {
                SelectedLogFileData.SelectedSession = value;
                ResultNodes = GetResultNodes();
            });

        sourceGroup.AddTextBox("Version")
            .Get(() => SelectedLogFileData.Version);

        grp.AddTree<MeasurementTreeElement, MeasurementTreeItemViewModel>("Results", GetTreeColumns, () => ResultNodes)
            .Get(() => selectedElement)
            .Set(value => selectedElement = value)
            .ShowFilter(false)
            .Height(500)
            .Resizable(true);
    }

    /// <summary>
    /// The file is reread even when the dialog is cancelled and the path stays the same. Either way
    /// the tree is cleared until a session is chosen again.
    /// </summary>
    private void BrowseForLogFile(PerformanceLogFileData logFileData)
    {
        var filePath = dialogs.OpenFile(string.Empty, string.Empty);
        if (!string.IsNullOrEmpty(filePath))
        {
            logFileData.LogFilePath = filePath;
        }
        performanceLogFileManager.ReadLogFile(logFileData);
        ResultNodes = [];
    }

    private static IEnumerable<ITreeColumn> GetTreeColumns()
    {
        return
        [
            new TextTreeColumn(nameof(MeasurementTreeItemViewModel.Category)) { HeaderText = "Category", Resizable = true, Width = TreeColumnWidth.Absolute(100) },
            new TextTreeColumn(nameof(MeasurementTreeItemViewModel.Id)) { HeaderText = "ID", Resizable = true, Width = TreeColumnWidth.Absolute(100) },
            new TextTreeColumn(nameof(MeasurementTreeItemViewModel.Description))
                { HeaderText = "Description", Resizable = true, Width = TreeColumnWidth.Stretch() },
            new TextTreeColumn(nameof(MeasurementTreeItemViewModel.Milliseconds))
                { HeaderText = "Duration (ms)", Resizable = true, Width = TreeColumnWidth.Absolute(100) }
        ];
    }

    /// <summary>
    /// Builds a three-level structure. Each distinct category becomes a node, its top-level
    /// measurements hang under it, and their descendants are attached recursively beneath them.
    /// </summary>
    private List<MeasurementTreeNode> GetResultNodes()
    {
        if (SelectedLogFileData.SelectedSession == null)
        {
            return [];
        }
        
        var result = new List<MeasurementTreeNode>();
        // This yields an empty list when there is no session, although the guard above has already
        // returned in that case.
        var allMeasurements = SelectedLogFileData.SelectedSession?.Measurements ?? [];

        // Categories are derived from each MeasurementId, de-duplicated and sorted in ascending
        // order. For example, measurements in categories 3, 1 and 3 produce two category nodes: 1
        // first, then 3.
        foreach (var categoryId in allMeasurements.Select(m => PerformanceLogDefinitions.GetCategoryId(m.MeasurementId))
                     .Distinct().OrderBy(id => id))
        {
            var categoryNode = new MeasurementTreeNode(new MeasurementTreeElement(categoryId, -1),
                    categoryId.ToString()) 
            {
                Category = PerformanceLogDefinitions.GetCategoryName(categoryId),
                Id = -1,
                Milliseconds = -1,
                InitiallyExpanded = true
            };
            result.Add(categoryNode);

            // Only measurements with ParentId -1 sit directly under their category, ordered by
            // MeasurementId. Any measurement with a parent is reached only through addChildren.
            var measurements = allMeasurements.Where(m => PerformanceLogDefinitions.GetCategoryId(m.MeasurementId) == categoryId && m.ParentId == -1)
                .OrderBy(m => m.MeasurementId);
            foreach (var measurement in measurements)
            {
                // Root rows are the only measurement rows that display an Id, and it is the
                // MeasurementId. Nested rows show an empty ID cell.
                var rootNode = new MeasurementTreeNode(new MeasurementTreeElement(categoryId, measurement.Id), measurement.Id.ToString())
                {
                    Id = measurement.MeasurementId, 
                    Description = measurement.Description,
                    Milliseconds = measurement.Milliseconds
                };
                addChildren(measurement, rootNode, categoryId);
                categoryNode.Add(rootNode);
            }
        }

        return result;

        void addChildren(PerformanceMeasurement parentMeasurement, MeasurementTreeNode parentNode, int categoryId)
        {
            // Children are matched by the parent's per-entry Id rather than its MeasurementId. The
            // search runs over every measurement in the session, not just the current category,
            // and children keep their order in the session list.
            foreach (var childMeasurement in allMeasurements.Where(m => m.ParentId == parentMeasurement.Id))
            {
                var childNode = new MeasurementTreeNode(new MeasurementTreeElement(childMeasurement.Id, categoryId), 
                    childMeasurement.Id.ToString()) 
                {
                    Id = -1, 
                    Description = childMeasurement.Description,
                    Milliseconds = childMeasurement.Milliseconds,
                    InitiallyExpanded = true
                };
                addChildren(childMeasurement, childNode, categoryId);
                parentNode.Add(childNode);
            }
        }
    }

    /// <summary>
    /// The report works from freshly built nodes rather than ResultNodes, so it reflects the
    /// selected session even when the tree has been cleared.
    /// </summary>
    private void GenerateReport()
    {
        var stringBuilder = new StringBuilder();

        stringBuilder.AppendLine("Studio Pro Performance Measurement Report");
        stringBuilder.AppendLine("");
        stringBuilder.AppendLine($"   Report date: {DateTime.Now:dd MMMM yyyy HH:mm:ss}");
        stringBuilder.AppendLine("");
        stringBuilder.AppendLine("Studio Pro");
        stringBuilder.AppendLine($"   Version: {SelectedLogFileData.Version}");
        stringBuilder.AppendLine($"   Session name: {SelectedLogFileData.SelectedSession.SessionName}");
        stringBuilder.AppendLine($"   Session start time: {SelectedLogFileData.SelectedSession.SessionStartTime}");
        stringBuilder.AppendLine($"   Log file location: {SelectedLogFileData.LogFilePath}");
        stringBuilder.AppendLine("");

        // Each top-level node is a category and prints its name unindented. Everything below it
        // goes through addChildren starting at depth 1.
        var resultNodes = GetResultNodes();
        foreach (var resultNode in resultNodes)
        {
            stringBuilder.AppendLine($"{resultNode.Category}");
            addChildren(resultNode, 1);
        }

        // The temporary file name is given a .txt extension so that OpenTextFile opens it as text.
        var tempFile = Path.ChangeExtension(PathUtil.GetTempFileName(), "txt");
        fileSystem.WriteAllText(tempFile, stringBuilder.ToString());
        processRunner.OpenTextFile(tempFile);

        return;

        void addChildren(MeasurementTreeNode parentNode, int depth)
        {
            foreach (var childNode in parentNode.GetChildNodes().Cast<MeasurementTreeNode>())
            {
                // Indentation is one tab per level. A root measurement is written at depth 1 with
                // one tab and its children at depth 2 with two tabs. Fields are tab-separated, and
                // the ID is left blank where it is -1.
                var tabs = new string('\t', depth);
                stringBuilder.AppendLine($"{tabs}{(childNode.Id == -1 ? "" : childNode.Id)}\t{childNode.Category}\t{childNode.Description}\t{childNode.Milliseconds}");
                addChildren(childNode, depth + 1);
            }
        }
    }
}
