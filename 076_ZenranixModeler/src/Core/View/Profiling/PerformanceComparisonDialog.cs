/*
 * Lets the user pick two performance log sessions, A and B, and compare them. It compares only the
 * top-level measurements, showing per-ID sample count, min, max and average for each side, plus
 * the ratio of B's average to A's. Each CollectControls call refreshes the list of available log
 * files, reads the selected files and recomputes the comparison rows before building the controls,
 * so the current selections decide every rebuild. Side A starts from this instance's log file and
 * side B starts empty. Generate Report writes the rows to a temporary tab-separated text file and
 * opens it.
 */
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility.Profiling;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using PerformanceLogDefinitions = Zenranix.Modeler.Utility.Profiling.PerformanceLogDefinitions;

namespace Zenranix.Modeler.Core.View.Profiling;

internal class PerformanceComparisonDialog : DefaultFormSpec
{
    private readonly IFileSystem fileSystem;
    private readonly IProcessRunner processRunner;
    private readonly IPerformanceLogFileManager performanceLogFileManager;
    private readonly IDialogs dialogs;
    /// <summary>
    /// Candidate log files offered as the B choice in installed-version mode. They are refilled
    /// from the log file manager on every CollectControls call, so a B selection is one of these
    /// objects itself.
    /// </summary>
    private readonly List<PerformanceLogFileData> logFileDatasB = new();

    private LogFileSourceA selectedLogFileSourceA;
    private LogFileSourceB selectedLogFileSourceB;

    public override string Title => "Compare Performance Measurements";
    public override int Width => 1000;

    /// <summary>
    /// The setter acts only on a real change. ThisInstance reloads this instance's log file, and
    /// Path swaps in an empty data object that waits for a browsed path, so any earlier session
    /// choice is dropped.
    /// </summary>
    private LogFileSourceA SelectedLogFileSourceA
    {
        get => selectedLogFileSourceA;
        set
        {
            if (selectedLogFileSourceA != value)
            {
                selectedLogFileSourceA = value;

                if (SelectedLogFileSourceA == LogFileSourceA.ThisInstance)
                    SelectedLogFileDataA = performanceLogFileManager.GetCurrentLogFile();
                else
                    SelectedLogFileDataA = new PerformanceLogFileData();
            }
        }
    }

    /// <summary>
    /// Path gives B an empty data object to browse into, while InstalledVersion sets B to null
    /// until a version is picked from the combo. That null state is why most B accesses below use
    /// null-conditional operators.
    /// </summary>
    private LogFileSourceB SelectedLogFileSourceB
    {
        get => selectedLogFileSourceB;
        set
        {
            if (selectedLogFileSourceB != value)
            {
                selectedLogFileSourceB = value;
                SelectedLogFileDataB = selectedLogFileSourceB == LogFileSourceB.Path
                    ? new()
                    : null;
            }
        }
    }

    private PerformanceLogFileData SelectedLogFileDataA { get; set; }

    private PerformanceLogFileData SelectedLogFileDataB { get; set; }

    /// <summary>
    /// Rebuilt by ProcessMeasurements and read by the grid through a lambda, so the grid sees the
    /// list as it stands when it asks.
    /// </summary>
    private List<Comparison> Comparisons { get; } = [];

    public PerformanceComparisonDialog(
        IFileSystem fileSystem,
        IProcessRunner processRunner,
        IPerformanceLogFileManager performanceLogFileManager,
        IDialogs dialogs)
    {
        this.fileSystem = fileSystem;
        this.processRunner = processRunner;
        this.performanceLogFileManager = performanceLogFileManager;
        this.dialogs = dialogs;

        // The source A field starts at ThisInstance, the first enum member, so A's data is loaded
        // to match without going through the property setter.
        SelectedLogFileDataA = performanceLogFileManager.GetCurrentLogFile();
    }

    public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
    {
        // The report needs a selected session on both sides, because GenerateReport reads both
        // sessions' names and start times without null checks.
        yield return new ActionButton("Generate Report…", GenerateReport).Enabled(SelectedLogFileDataA.SelectedSession != null && SelectedLogFileDataB?.SelectedSession != null);
        yield return new CloseButton();
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        // The order matters: the selected files are read before ProcessMeasurements uses their
        // selected sessions.
        GetAvailableLogFiles();
        ReadSelectedLogFiles();
        ProcessMeasurements();

        var table = grp.AddTable();
        var columnA = table.AddColumn(ColumnWidth.AutoExpand);
        table.AddColumn(ColumnWidth.Spacing);
        var columnB = table.AddColumn(ColumnWidth.AutoExpand);

        var gbA = columnA.AddGroupBox("Studio Pro version A");
        gbA.AddRadioButtonsEnum<LogFileSourceA>("Mode A").Get(() => SelectedLogFileSourceA).Set(value => SelectedLogFileSourceA = value).ShowLabel(false);
        if (SelectedLogFileSourceA == LogFileSourceA.Path)
        {
            var pathTable = gbA.AddTable();
            pathTable.AddColumn(ColumnWidth.AutoExpand).AddTextBox("Log file").Get(() => SelectedLogFileDataA.LogFilePath).ShowLabel(false);
            pathTable.AddColumn(ColumnWidth.Spacing);
            pathTable.AddColumn(ColumnWidth.SizeToContent).AddButton("Browse…", () => BrowseForLogFile(SelectedLogFileDataA));
        }
        // A null A yields an empty session list instead of an exception.
        gbA.AddComboBox("Session", SelectedLogFileDataA?.Sessions ?? Enumerable.Empty<PerformanceLogFileSession>(), session => session.ToString())
            .Get(() => SelectedLogFileDataA.SelectedSession)
            .Set(value => SelectedLogFileDataA.SelectedSession = value);
        gbA.AddTextBox("Version").Get(() => SelectedLogFileDataA.Version);

        var gbB = columnB.AddGroupBox("Studio Pro version B");
        gbB.AddRadioButtonsEnum<LogFileSourceB>("Mode B").Get(() => SelectedLogFileSourceB).Set(value => SelectedLogFileSourceB = value).ShowLabel(false);
        // In installed-version mode the combo binds B directly to one of the discovered log file
        // objects, so its session choice lives on that object.
        if (SelectedLogFileSourceB == LogFileSourceB.InstalledVersion)
        {
            gbB.AddComboBox("Version", logFileDatasB, data => data.Version)
                .Get(() => SelectedLogFileDataB)
                .Set(value => SelectedLogFileDataB = value).ShowLabel(false);
        }
        else
        {
            var pathTable = gbB.AddTable();
            pathTable.AddColumn(ColumnWidth.AutoExpand).AddTextBox("Log file").Get(() => SelectedLogFileDataB?.LogFilePath).ShowLabel(false);
            pathTable.AddColumn(ColumnWidth.Spacing);
            pathTable.AddColumn(ColumnWidth.SizeToContent).AddButton("Browse…", () => BrowseForLogFile(SelectedLogFileDataB));
        }
        // The combo cannot be edited while B is null, since its setter would dereference B.
        gbB.AddComboBox("Session", SelectedLogFileDataB?.Sessions ?? Enumerable.Empty<PerformanceLogFileSession>(), session => session.ToString())
            .Get(() => SelectedLogFileDataB?.SelectedSession)
            .Set(value => SelectedLogFileDataB.SelectedSession = value)
            .Editable(SelectedLogFileDataB != null);
        gbB.AddTextBox("Version").Get(() => SelectedLogFileDataB?.Version);

        grp.AddGrid("Comparison Data", () => Comparisons, InitGrid, height: 500).Resizable(true);
    }

    /// <summary>
    /// Changes the given data object in place. A cancelled dialog, with a null or empty path,
    /// changes nothing. A new path clears the session and version that belonged to the previous
    /// file.
    /// </summary>
    private void BrowseForLogFile(PerformanceLogFileData logFileData)
    {
        var filePath = dialogs.OpenFile(string.Empty, string.Empty, null);
        if (!string.IsNullOrEmpty(filePath))
        {
            logFileData.LogFilePath = filePath;
            logFileData.SelectedSession = null;
            logFileData.Version = null;
        }
    }

    /// <summary>
    /// The averages are cut to int here for display, while the report writes the full double
    /// values.
    /// </summary>
    private static void InitGrid(IEtoGridConfig<Comparison> config)
    {
        config.AddNumberColumn("ID", 1, comparison => comparison.Id);
        config.AddTextColumn("Category", 3, comparison => comparison.CategoryName);
        config.AddTextColumn("Description", 6, comparison => comparison.Description);
        config.AddNumberColumn("Samples A", 2, comparison => comparison.StatisticsA.NumberOfSamples);
        config.AddNumberColumn("Min A", 2, comparison => comparison.StatisticsA.Min);
        config.AddNumberColumn("Max A", 2, comparison => comparison.StatisticsA.Max);
        config.AddNumberColumn("Average A", 2, comparison => (int)comparison.StatisticsA.Average);
        config.AddNumberColumn("Samples B", 2, comparison => comparison.StatisticsB.NumberOfSamples);
        config.AddNumberColumn("Min B", 2, comparison => comparison.StatisticsB.Min);
        config.AddNumberColumn("Max B", 2, comparison => comparison.StatisticsB.Max);
        config.AddNumberColumn("Average B", 2, comparison => (int)comparison.StatisticsB.Average);
        config.AddTextColumn("Δ Average", 2, comparison => comparison.DeltaAverageString);
    }

    private void GetAvailableLogFiles()
    {
        logFileDatasB.Clear();
        logFileDatasB.AddRange(performanceLogFileManager.GetAllAvailableLogFiles());
    }

    private void ReadSelectedLogFiles()
    {
        performanceLogFileManager.ReadLogFile(SelectedLogFileDataA);
        performanceLogFileManager.ReadLogFile(SelectedLogFileDataB);
    }

    private void ProcessMeasurements()
    {
        Comparisons.Clear();

        // Returns with an empty list only when neither side has a session. If just one side has
        // one, rows are still built, and the other side has no samples.
        if (SelectedLogFileDataA.SelectedSession == null && SelectedLogFileDataB?.SelectedSession == null)
            return;

        // Nested measurements are counted in their parents, so only depth 0 is taken to avoid
        // counting the same time twice.
        List<Comparison> comparisons = [];

        // Use only depth 0 measurements. Nested measurements will be included in the parent measurements.
        var studioAMeasurements = SelectedLogFileDataA.SelectedSession?.Measurements.Where(m => m.Depth == 0).ToList() ?? new List<PerformanceMeasurement>();
        var studioBMeasurements = SelectedLogFileDataB?.SelectedSession?.Measurements.Where(m => m.Depth == 0).ToList() ?? new List<PerformanceMeasurement>();

        // Each measurement ID appears once, whether it occurs on one side or both. For example,
        // IDs {1,1,2} on A and {2,3} on B give rows 1, 2 and 3.
        foreach (var measurementId in studioAMeasurements.Concat(studioBMeasurements).Select(m => m.MeasurementId).Distinct())
        {
            var comparison = new Comparison(measurementId)
            {
                StatisticsA = GetStatistics(measurementId, studioAMeasurements),
                StatisticsB = GetStatistics(measurementId, studioBMeasurements)
            };

            var averageA = comparison.StatisticsA.Average;
            var averageB = comparison.StatisticsB.Average;
            // The ratio is set only when both averages are positive, otherwise it stays 0 and
            // shows blank. For example, A averaging 200 ms and B averaging 300 ms gives 1.5.
            if (averageA > 0 && averageB > 0)
                comparison.DeltaAverage = averageB / averageA;
            comparisons.Add(comparison);
        }

        // Rows are sorted by category name and then by ID inside each category.
        Comparisons.AddRange(comparisons.OrderBy(c => c.CategoryName).ThenBy(c => c.Id).ToList());
    }

    /// <summary>
    /// Returns default when the side has no sample with this ID. Otherwise it returns count, min,
    /// max and mean of Milliseconds. For example, 100, 140 and 120 give 3, 100, 140 and 120.
    /// </summary>
    private PerformanceStatistics GetStatistics(int measurementId, IEnumerable<PerformanceMeasurement> allMeasurements)
    {
        var measurements = allMeasurements.Where(m => m.MeasurementId == measurementId).ToList();
        if (!measurements.Any())
            return default;

        return new(
            measurements.Count,
            measurements.Min(m => m.Milliseconds),
            measurements.Max(m => m.Milliseconds),
            measurements.Average(m => m.Milliseconds));
    }

    /// <summary>
    /// Builds a header, one info block per side and then one tab-separated line per grid row in
    /// grid order. Here the averages are unrounded and the ratio is the raw double, 0 when it was
    /// not computed.
    /// </summary>
    private void GenerateReport()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.AppendLine($"Studio Pro Performance Comparison Report");
        stringBuilder.AppendLine($"");
        stringBuilder.AppendLine($"   Report date: {DateTime.Now:dd MMMM yyyy HH:mm:ss}");

        void AppendStudioProInfo(string ab, PerformanceLogFileData logFileData)
        {
            stringBuilder.AppendLine($"");
            stringBuilder.AppendLine($"Studio Pro {ab}");
            stringBuilder.AppendLine($"   Version: {logFileData.Version}");
            stringBuilder.AppendLine($"   Session name: {logFileData.SelectedSession.SessionName}");
            stringBuilder.AppendLine($"   Session start time: {logFileData.SelectedSession.SessionStartTime}");
            stringBuilder.AppendLine($"   Log file location: {logFileData.LogFilePath}");
        }

        AppendStudioProInfo("A", SelectedLogFileDataA);
        AppendStudioProInfo("B", SelectedLogFileDataB);

        stringBuilder.AppendLine("");
        stringBuilder.AppendLine("ID\tCategory\tDescription\tSamples A\tMin A\tMax A\tAverage A\tSamples B\tMin B\tMax B\tAverage B\tΔ Average");
        foreach (var comparison in Comparisons)
        {
            var statisticsA = comparison.StatisticsA;
            var statisticsB = comparison.StatisticsB;
            stringBuilder.AppendLine($"{comparison.Id}\t{comparison.CategoryName}\t{comparison.Description}\t{statisticsA.NumberOfSamples}\t{statisticsA.Min}\t{statisticsA.Max}\t{statisticsA.Average}\t{statisticsB.NumberOfSamples}\t{statisticsB.Min}\t{statisticsB.Max}\t{statisticsB.Average}\t{comparison.DeltaAverage}");
        }

        // The extension of the temporary name is replaced with txt so the file opens as plain
        // text.
        var filePath = Path.ChangeExtension(PathUtil.GetTempFileName(), "txt");
        fileSystem.WriteAllText(filePath, stringBuilder.ToString());

        processRunner.OpenTextFile(filePath);
    }

    /// <summary>
    /// One grid row per measurement ID. Its category and description are looked up from the ID when
    /// the row is created.
    /// </summary>
    private class Comparison : BaseGridItem
    {
        private double deltaAverage;

        public int Id { get; }
        public string CategoryName { get; }
        public string Description { get; }
        public PerformanceStatistics StatisticsA { get; init; }
        public PerformanceStatistics StatisticsB { get; init; }

        public double DeltaAverage
        {
            get => deltaAverage;
            // The row color follows the ratio. Above 1, meaning B's average is larger, the row
            // turns green, and strictly between 0 and 1 it turns red. Exactly 1 or 0 leaves the
            // background unchanged.
            set
            {
                deltaAverage = value;

                if (deltaAverage > 1d)
                    BackgroundColor = ColorScheme.MicroflowEditor.Activity.Background.Green;
                else if (deltaAverage is > 0 and < 1)
                    BackgroundColor = ColorScheme.MicroflowEditor.Activity.Background.Red;
            }
        }

        /// <summary>
        /// Two decimals, so 1.5 shows as "1.50". A zero ratio shows as an empty cell.
        /// </summary>
        public string DeltaAverageString => DeltaAverage > 0 ? $"{DeltaAverage:F2}" : "";

        public Comparison(int id)
        {
            Id = id;
            // The category is derived from the measurement ID through GetCategoryId, not stored on
            // the measurement.
            CategoryName = PerformanceLogDefinitions.GetCategoryName(PerformanceLogDefinitions.GetCategoryId(Id));
            Description = PerformanceLogDefinitions.GetDescription(Id);
        }
    }

    /// <summary>
    /// Rendered as radio buttons. The Description attribute supplies the "Log file" label for Path,
    /// and the first member is the default value.
    /// </summary>
    private enum LogFileSourceA
    {
        ThisInstance,
        [Description("Log file")]
        Path
    }

    /// <summary>
    /// B offers installed versions instead of this instance. InstalledVersion is first, so it is
    /// the default source for B.
    /// </summary>
    private enum LogFileSourceB
    {
        InstalledVersion,
        [Description("Log file")]
        Path
    }
}
