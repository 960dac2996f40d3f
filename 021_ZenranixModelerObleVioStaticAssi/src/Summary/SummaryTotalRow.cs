/*
 * Builds the "Total" row from all rows: it sums Count and FixableCount, and counts the fixer as
 * implemented if any row has one.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Summary
{
  internal class SummaryTotalRow : SummaryRow
  {
    public SummaryTotalRow(List<SummaryRow> rows) : base("Total",
      "Total figures for all recommendations",
      CalculateCount(rows),
      CalculateFixableCount(rows), CalculateIsFixerImplemented(rows))
    {
    }

    private static bool CalculateIsFixerImplemented(List<SummaryRow> rows)
    {
      return rows.Any(r => r.IsFixerImplemented);
    }

    private static int CalculateCount(IEnumerable<SummaryRow> rows)
    {
      return rows.Sum(r => r.Count);
    }

    private static int CalculateFixableCount(IEnumerable<SummaryRow> rows)
    {
      // The sum includes the -1 values of rows that were never updated; three such rows add -3. A
      // negative total then prints as "-" through GetPercentage.
      return rows.Sum(r => r.FixableCount);
    }
  }
}
