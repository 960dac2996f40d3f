/*
 * Bundles the services that the performance-bot views depend on into one object. There are 13
 * get-only properties, covering recommendation retrieval and management, editors and documents,
 * project access, background checking, GUI-thread execution, prompting and fixing, and persistence
 * of read, suppression and general state. Passing this single object replaces passing each service
 * separately, and consumers can read the services but cannot replace them through this interface.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.View.Utils
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Common.Recommendations;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Core.Gui;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils;

    public interface IPerformanceBotViewParameterObject
    {
        IRecommendationsRetriever RecommendationsRetriever { get; }

        ITabbedEditorManager TabbedEditorManager { get; }

        IBackgroundChecker BackgroundChecker { get; }

        IGuiThreadExecutor GuiThreadExecutor { get; }

        IStaticCodeAnalysisPrompter Prompter { get; }

        IProjectManager ProjectManager { get; }

        IStaticCodeAnalysisController Controller { get; }

        IPerformanceBotRecommendationsManager RecommendationsManager { get; }

        IAssistFixController FixController { get; }

        IToReadPersistenceController ToReadController { get; }

        ISuppressStatePersistenceController SuppressPersistence { get; }

        IPersistenceController Persistence { get; }

        IDocumentManager DocumentManager { get; }
    }
}
