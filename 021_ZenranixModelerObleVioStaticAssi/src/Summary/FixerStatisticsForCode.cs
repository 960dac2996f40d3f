/*
 * Holds the immutable per-code result of a fixability pass. SummaryRow.UpdateFrom copies it into
 * the row whose Code matches and throws on a mismatch.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Summary
{
  public class FixerStatisticsForCode
  {
    public string Code { get; }
    public int FixableCount { get; }
    public bool IsFixerImplemented { get; }

    public FixerStatisticsForCode(string code, int fixableCount, bool isFixerImplemented)
    {
      Code = code;
      FixableCount = fixableCount;
      IsFixerImplemented = isFixerImplemented;
    }
  }
}
