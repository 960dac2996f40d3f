/*
 * A summary line for one code. It holds the problem count and optional fixer figures; a
 * FixableCount of -1 means the figures have not been computed yet.
 */
using System;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Summary
{
  public class SummaryRow
  {
    public SummaryRow(string code, string codeDescription, int count, int fixableCount = -1, bool isFixerImplemented=false)
    {
      Code = code;
      CodeDescription = codeDescription;
      Count = count;
      FixableCount = fixableCount;
      IsFixerImplemented = isFixerImplemented;
    }

    public string Code { get; }
    public string CodeDescription { get; }
    public int Count { get; }

    public int FixableCount { get; private set; }

    public bool IsFixerImplemented { get; private set; }

    /// <summary>
    /// Shows "-" when no fixer is implemented; otherwise shows FixableCount as a percentage of
    /// Count.
    /// </summary>
    public string FixableCountAsPercentage => IsFixerImplemented ? GetPercentage(FixableCount, Count) : "-";

    public void UpdateFrom(FixerStatisticsForCode result)
    {
      // Guards against applying the statistics for one code to another code's row.
      if (result.Code != Code)
      {
        throw new InvalidOperationException("Code does not match!");
      }

      FixableCount = result.FixableCount;
      IsFixerImplemented = result.IsFixerImplemented;
    }

    /// <summary>
    /// A zero denominator gives "0%", and a negative numerator (the -1 default) gives "-".
    /// Otherwise Math.Round rounds to even: 3 of 8 is 37.5, which rounds to 38 and prints as "38%".
    /// </summary>
    private static string GetPercentage(double numerator, double denominator)
    {
      if (IsZero(denominator))
      {
        return "0%";
      }

      if (numerator < 0)
      {
        return "-";
      }

      return (Math.Round((numerator / denominator) * 100)).ToString("0") + "%";
    }

    private static bool IsZero(double number)
    {
      return Math.Abs(number) < 0.001;
    }
  }
}
