/*
 * User-facing texts that the XPath evaluators collect into explanation sets and advice strings;
 * because explanations go into HashSets, a text raised several times appears once.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;

static class XPathEvaluatorExplanationTexts
{
    /// <summary>
    /// Added, with a cost of 6, when contains() targets an unlimited-length string attribute.
    /// </summary>
    internal static readonly string ContainsFunctionIsSlowWithUnlimitedString = "The contains() function with an unlimited-length string is slow.";
    /// <summary>
    /// Starting advice, kept whenever no more specific advice applies.
    /// </summary>
    internal static readonly string HowToFixDefault = "Place cheaper and more specific XPath steps first.";
    internal static readonly string HowToFixPlaceCheaperXPathPredicatesToLeft = "Place the cheaper XPath [] part to the left of the other [] parts, this can reduce work for the database..";
    internal static readonly string HowToFixPlaceMoreSpecificXPathPredicatesToLeft = "Place the [] parts with more specific XPath steps first (for example, via an association instead of directly to an attribute), this can reduce work for the database.";
    internal static readonly string HowToFixPlaceMoreSpecificXPathStepsToLeft = "Place more specific XPath steps (for example, via an association instead of directly to an attribute) on the left side of AND, this can reduce work for the database.";
    /// <summary>
    /// Within-predicate counterpart of HowToFixPlaceCheaperXPathPredicatesToLeft, used only when
    /// isCrossPredicate is false.
    /// </summary>
    internal static readonly string HowToFixPlacingCheaperXPathPartToLeftSavesDatabase = "Place the cheaper XPath part to the left of the AND, this can reduce work for the database..";
    internal static readonly string NotAssocationIsExpensive = "NOT (Association) can be expensive";
    /// <summary>
    /// Added for each not() call, whatever its argument.
    /// </summary>
    internal static readonly string NotCanCausePerformanceIssues = "The not() operator can cause performance issues on large tables. not() retrieves data and inverts the result (it retrieves all data in a subquery).";
    /// <summary>
    /// Paired with cost penalties (not, contains), while the millions note below goes with
    /// specificity findings.
    /// </summary>
    internal static readonly string RelevantDataVolumeHundredThousands = "This recommendation is relevant when data volume is 100,000 items or more.";
    internal static readonly string RelevantDataVolumeMillions = "This recommendation is relevant when data volume is millions of items.";
}
