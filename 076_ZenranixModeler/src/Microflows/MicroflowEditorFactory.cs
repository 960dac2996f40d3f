/*
 * Service that builds microflow editor controls. It receives fifteen dependencies through its
 * constructor and passes the same instances, unchanged, to every MicroflowEditor it creates, so
 * all editors made by one factory share them. Only the document to edit varies per call.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	internal class MicroflowEditorFactory : IMicroflowEditorFactory
	{
		private readonly IMicroflowActionManager microflowActionManager;
		private readonly IProjectManager projectManager;
		private readonly IKeysPressedProvider keysPressedProvider;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IMicroflowActionCreatorManager microflowActionCreatorManager;
		private readonly IIconManager iconManager;
		private readonly IZenranixAssistViewFactory zenranixAssistViewFactory;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IAnimator animator;
		private readonly IDebuggerUI debuggerUI;
		private readonly IDragDropHelper dragDropHelper;
		private readonly IActiveProblemsManager activeProblemsManager;
		private readonly IPerformanceBotRecommendationsManager recommendationsManager;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IToolWindowManager toolWindowManager;

		/// <summary>
		/// Only stores the arguments; no argument is checked for null here.
		/// </summary>
		public MicroflowEditorFactory(IMicroflowActionManager microflowActionManager, IProjectManager projectManager, 
			IKeysPressedProvider keysPressedProvider, IModelerSettingsManager modelerSettingsManager,
			IMicroflowActionCreatorManager microflowActionCreatorManager,
			IIconManager iconManager, IZenranixAssistViewFactory zenranixAssistViewFactory, IGuiThreadExecutor guiThreadExecutor,
			IAnimator animator, IDebuggerUI debuggerUI, IDragDropHelper dragDropHelper, IActiveProblemsManager activeProblemsManager,
			IPerformanceBotRecommendationsManager recommendationsManager, ITabbedEditorManager tabbedEditorManager,
			IToolWindowManager toolWindowManager)
		{
			this.microflowActionManager = microflowActionManager;
			this.projectManager = projectManager;
			this.keysPressedProvider = keysPressedProvider;
			this.modelerSettingsManager = modelerSettingsManager;
			this.microflowActionCreatorManager = microflowActionCreatorManager;
			this.iconManager = iconManager;
			this.zenranixAssistViewFactory = zenranixAssistViewFactory;
			this.guiThreadExecutor = guiThreadExecutor;
			this.animator = animator;
			this.debuggerUI = debuggerUI;
			this.dragDropHelper = dragDropHelper;
			this.activeProblemsManager = activeProblemsManager;
			this.recommendationsManager = recommendationsManager;
			this.tabbedEditorManager = tabbedEditorManager;
			this.toolWindowManager = toolWindowManager;
		}

		/// <summary>
		/// Each call builds a new editor with no caching and returns it as a plain Control. The
		/// argument order must match MicroflowEditor's constructor parameter list, since several
		/// parameters are only told apart by position and type.
		/// </summary>
		public Control Create(MicroflowBase microflowBase)
		{
			return new MicroflowEditor(microflowBase, microflowActionManager, projectManager, keysPressedProvider, 
				modelerSettingsManager, microflowActionCreatorManager, iconManager, zenranixAssistViewFactory, guiThreadExecutor,
				animator, debuggerUI, dragDropHelper, activeProblemsManager, recommendationsManager, tabbedEditorManager,
				toolWindowManager);
		}
	}
}
