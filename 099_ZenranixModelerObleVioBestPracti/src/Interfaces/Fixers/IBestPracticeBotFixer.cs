using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers
{
    /// <summary>
    /// An automatic fix for recommendations of one best practice.
    /// </summary>
    public interface IBestPracticeBotFixer
    {
        bool CanFix(BestPracticeBotRecommendation recommendation);

        IBestPracticeBotFixResult Fix(BestPracticeBotRecommendation recommendation);

        string Description { get; }

        string ShortDescription { get; }

        /// <summary>
        /// A question to put to the user before fixing, if the fixer has one; the answer goes in
        /// UserFixChoice.
        /// </summary>
        Option<string> UserOptionMessage { get; }

        Option<bool> UserFixChoice { get; set; }

        IEnumerable<IDocument> DocumentsToUndo(BestPracticeBotRecommendation recommendation);

        FixerUndoMode UndoMode { get; }
    }

    public enum FixerUndoMode
    {
        Undo,
        UndoAndRedoFixWhenUndoingRescan
    }

    /// <summary>
    /// What a fix did: the code it fixed, a summary for the user and, optionally, where to go next
    /// (e.g. a created document).
    /// </summary>
    public class BestPracticeBotFixResult : IBestPracticeBotFixResult
    {
        public BestPracticeBotFixResult(string code, string summary) : this(code, summary, Option.None)
        {
        }

        public BestPracticeBotFixResult(string code, string summary, Option<ILocation> locationToShow)
        {
            Code = code;
            Summary = summary;
            LocationToShow = locationToShow;
        }

        public string Code { get; }
        public string Summary { get; }
        public Option<ILocation> LocationToShow { get; }
    }
}

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces
{
    public interface IBestPracticeBotFixResult
    {
        string Code { get; }

        string Summary { get; }

        Utility.Option<Common.ILocation> LocationToShow { get; }
    }
}
