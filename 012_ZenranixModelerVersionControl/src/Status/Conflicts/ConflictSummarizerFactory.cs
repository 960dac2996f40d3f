/*
 * Builds the conflicts summarizer, choosing on each call between a new-style and a classic
 * implementation. Both get the same injected merge algorithm, conflicted-unit retriever and
 * differences renderer pipeline, so only the summarizer type varies.
 */
using Zenranix.Modeler.MergeLib;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl.Diffing;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts;

internal interface IConflictSummarizerFactory
{
    IConflictsSummarizer Create();
}

[Service]
internal class ConflictSummarizerFactory : IConflictSummarizerFactory
{
    private readonly IOptionProvider optionProvider;
    private readonly IMergeAlgorithm mergeAlgorithm;
    private readonly IConflictedUnitsRetriever conflictedUnitsRetriever;
    private readonly IDifferencesRendererPipeline pipeline;

    /// <summary>
    /// The constructor only stores its dependencies. The option is checked on every Create call
    /// rather than once here, so a long-lived factory still follows the options as they stand when
    /// Create runs.
    /// </summary>
    public ConflictSummarizerFactory(IOptionProvider optionProvider, IConflictedUnitsRetriever conflictedUnitsRetriever, IMergeAlgorithm mergeAlgorithm, IDifferencesRendererPipeline pipeline)
    {
        this.optionProvider = optionProvider;
        this.conflictedUnitsRetriever = conflictedUnitsRetriever;
        this.mergeAlgorithm = mergeAlgorithm;
        this.pipeline = pipeline;
    }

    public IConflictsSummarizer Create()
    {
        // The new-style summarizer is chosen only when the command-line option is present;
        // otherwise the classic summarizer is used.
        if (optionProvider.Options.IsOptionSpecified<ShowNewStyleDifferencesOption>())
        {
            return new NewStyleConflictsSummarizer(mergeAlgorithm, conflictedUnitsRetriever, pipeline);
        }

        return new ConflictsSummarizer(mergeAlgorithm, conflictedUnitsRetriever, pipeline);
    }
}
