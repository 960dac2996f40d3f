/*
 * Groups thirteen services used by the performance bot views behind
 * IPerformanceBotViewParameterObject. These cover recommendations, the tabbed editor, background
 * checks, the GUI thread, prompting, projects, the analysis controller, fixes, and read, suppress
 * and general persistence, plus documents. The constructor only stores each argument in a get-only
 * property. Nothing is checked or called, so a null argument is kept as null.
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
    using Zenranix.Modeler.Utility;

    [Service]
    internal class PerformanceBotViewParameterObject : IPerformanceBotViewParameterObject
    {
        /// <summary>
        /// Every property is get-only and set once in the constructor, so the bundle cannot be
        /// rewired after it is built.
        /// </summary>
        public IRecommendationsRetriever RecommendationsRetriever { get; }
        public ITabbedEditorManager TabbedEditorManager { get; }
        public IBackgroundChecker BackgroundChecker { get; }
        public IGuiThreadExecutor GuiThreadExecutor { get; }
        public IStaticCodeAnalysisPrompter Prompter { get; }
        public IProjectManager ProjectManager { get; }
        public IStaticCodeAnalysisController Controller { get; }
        public IPerformanceBotRecommendationsManager RecommendationsManager { get; }
        public IAssistFixController FixController { get; }
        public IToReadPersistenceController ToReadController { get; }
        public ISuppressStatePersistenceController SuppressPersistence { get; }
        public IPersistenceController Persistence { get; }
        public IDocumentManager DocumentManager { get; }

        /// <summary>
        /// Several parameter names differ from their properties: staticCodeAnalysisPrompter goes to
        /// Prompter, staticAssistController to Controller, assistFixController to FixController,
        /// suppressStatePersistenceController to SuppressPersistence, and persistenceController to
        /// Persistence.
        /// </summary>
        public PerformanceBotViewParameterObject(
            IRecommendationsRetriever recommendationsRetriever,
            ITabbedEditorManager tabbedEditorManager,
            IBackgroundChecker backgroundChecker,
            IGuiThreadExecutor guiThreadExecutor,
            IStaticCodeAnalysisPrompter staticCodeAnalysisPrompter,
            IProjectManager projectManager,
            IStaticCodeAnalysisController staticAssistController,
            IPerformanceBotRecommendationsManager recommendationsManager,
            IAssistFixController assistFixController,
            IToReadPersistenceController toReadController,
            ISuppressStatePersistenceController suppressStatePersistenceController,
            IPersistenceController persistenceController,
            IDocumentManager documentManager)
        {
            // Each property takes exactly one argument and none is read here, so the order of
            // these assignments has no effect.
            this.RecommendationsRetriever = recommendationsRetriever;
            this.TabbedEditorManager = tabbedEditorManager;
            this.BackgroundChecker = backgroundChecker;
            this.GuiThreadExecutor = guiThreadExecutor;
            this.Prompter = staticCodeAnalysisPrompter;
            this.ProjectManager = projectManager;
            this.Controller = staticAssistController;
            this.RecommendationsManager = recommendationsManager;
            this.FixController = assistFixController;
            this.ToReadController = toReadController;
            this.SuppressPersistence = suppressStatePersistenceController;
            this.Persistence = persistenceController;
            this.DocumentManager = documentManager;
        }
    }
}
