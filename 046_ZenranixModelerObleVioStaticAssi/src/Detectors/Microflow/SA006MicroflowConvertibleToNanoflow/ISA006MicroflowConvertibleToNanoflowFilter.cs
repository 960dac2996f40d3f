namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow
{
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// The interface of a filter for the SA006 detector.
    /// </summary>
    [RegisterAll]
    interface ISA006MicroflowConvertibleToNanoflowFilter
    {
        /// <summary>
        /// Gets the cost of the filter. The higher the cost, the later this filter will be applied when filtering a larger set of microflows.
        /// Filters with higher costs will only need to be applied to smaller subsets of candidates.
        /// </summary>
        M2FilterCost Cost { get; }

        /// <summary>
        /// Checks whether the microflow should be completely ignored by the particular filter.
        /// </summary>
        /// <param name="microflow">The microflow to test against.</param>
        /// <param name="context">The context in which the filter test is performed.</param>
        /// <param name="m2FilterContext">The shared results of the SA006 filters.</param>
        /// <returns>Whether the microflow should be filtered or not.</returns>
        bool Filter(IMicroflow microflow, StaticCodeAnalysisContext context, SA006FilterContext m2FilterContext);
    }

    /// <summary>
    /// Declared lowest to highest, so comparing values orders filters cheapest first; inserting a
    /// new level between existing ones changes the ordering of every filter ranked above it.
    /// </summary>
    enum M2FilterCost
    {
        /// <summary>
        /// A filter with a low cost.
        /// </summary>
        Low,
        /// <summary>
        /// A filter with a medium cost.
        /// </summary>
        Medium,
        /// <summary>
        /// A filter with a high cost.
        /// </summary>
        High,
        /// <summary>
        /// A filter with a very high cost.
        /// </summary>
        VeryHigh,
        /// <summary>
        /// A filter with the highest cost.
        /// </summary>
        Extreme
    }
}
