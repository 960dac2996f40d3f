/*
 * Builds the summary in two passes. CreateWithoutCanFixFigures groups the problems by code into
 * rows that hold counts only, with fixable figures left at SummaryRow's -1 default.
 * GetFixableCountsByCode then computes per-code fixable counts, which callers apply to those rows
 * through UpdateFrom. Both passes report one progress step per distinct code, measured against the
 * controller's DetectorCount.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Summary
{
  internal class StaticCodeAnalysisSummary
  {
    public static StaticCodeAnalysisSummary CreateWithoutCanFixFigures(
      IList<StaticCodeAnalysisProblem> problems,
      IStaticCodeAnalysisController controller,
      IProgressInfo progress)
    {
      // The total is the detector count, not the number of distinct codes, so progress reaches the
      // total only if every detector produced problems.
      var totalProgress = controller.DetectorCount;
      var currentProgress = 0;
      progress.ReportMessage("Summarizing recommendations...");

      return new StaticCodeAnalysisSummary(
        problems
          .GroupBy(p => p.Code)
          .AsEnumerable()
          .Select(
            problemsThisCode =>
              {
                var code = problemsThisCode.Key;
                progress.ReportMessage("Processing summary... [" + code + "]");
                var result = new SummaryRow(code, controller.CodeDescriptions[code], problemsThisCode.Count());
                progress.ReportProgress(++currentProgress, totalProgress);
                return result;
              })
          .ToList());
    }

    public IEnumerable<FixerStatisticsForCode> GetFixableCountsByCode(
      IList<StaticCodeAnalysisProblem> problems,
      IStaticCodeAnalysisController controller,
      IProgressInfo progress)
    {
      var totalProgress = controller.DetectorCount;
      var currentProgress = 0;
      progress.ReportMessage("Summarizing recommendations...");
      // The result is deferred. Nothing is counted or reported until it is enumerated, and each
      // new enumeration repeats the work and the progress messages.
      return problems.GroupBy(p => p.Code).Select(
        problemsThisCode =>
          {
            var code = problemsThisCode.Key;
            progress.ReportMessage("Processing summary... [" + code + "]");
            var fixableCount =
              problemsThisCode.Where(p => !progress.CancellationPending && !progress.Cancelled && p.GetFixersThatCanFix().Any()).ToList().Count();
            var result = new FixerStatisticsForCode(code, fixableCount, problemsThisCode.Any(p => p.IsFixerImplemented));
            progress.ReportProgress(++currentProgress, totalProgress);
            return result;
          });
    }

    public IEnumerable<SummaryRow> Rows { get; }

    /// <summary>
    /// Rebuilt on each access, so it reflects any UpdateFrom calls made on the rows.
    /// </summary>
    public SummaryTotalRow Totals => new SummaryTotalRow(Rows.ToList());

    private StaticCodeAnalysisSummary(IEnumerable<SummaryRow> rows)
    {
      Rows = rows;
    }
  }
}
