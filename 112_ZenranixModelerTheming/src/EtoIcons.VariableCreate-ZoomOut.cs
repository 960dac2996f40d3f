/*
 * Exposes each themed icon as a static property that passes a pair of embedded resource names to
 * GetImage and returns whatever that call gives: the light one first and its counterpart under
 * Icons.Dark second. The properties keep no state of their own. The fields at the end hold the
 * state the lookups share: the assembly that defines the class, a dark-mode flag read from
 * ThemeManager.CurrentTheme when the static fields are initialized, and two concurrent maps, one
 * from a string key to an Image and one from an Image back to a string. Because that flag is fixed
 * at initialization, the theme has to be settled before anything first touches this class.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming {
	public static partial class EtoIcons {

		/// <summary>
		/// Each icon passes the default resource name first and the Dark variant second. The
		/// property calls GetImage on every read instead of storing a result, and it may return
		/// null, so callers must check before use. A new icon follows the same two-name pattern.
		/// </summary>
		[CanBeNull]
		public static Image VariableCreate
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.VariableCreate.png",
				"Zenranix.Modeler.Theming.Icons.Dark.VariableCreate.png");
		/// <summary>
		/// The two strings differ only in the Icons. versus Icons.Dark. segment, and the final
		/// segment repeats the property name; keeping all three in step keeps the light and dark
		/// images of one icon paired.
		/// </summary>
		[CanBeNull]
		public static Image VerticalFlow
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.VerticalFlow.png",
				"Zenranix.Modeler.Theming.Icons.Dark.VerticalFlow.png");
		[CanBeNull]
		public static Image Video
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Video.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Video.png");
		/// <summary>
		/// The _32 suffix is part of the resource name itself, so Warning_32 and Warning below pass
		/// different names and each image can be replaced on its own.
		/// </summary>
		[CanBeNull]
		public static Image Warning_32
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Warning_32.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Warning_32.png");
		[CanBeNull]
		public static Image Warning
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Warning.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Warning.png");
		[CanBeNull]
		public static Image WarningSuppression
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WarningSuppression.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WarningSuppression.png");
		[CanBeNull]
		public static Image Web
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Web.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Web.png");
		[CanBeNull]
		public static Image WebReady
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WebReady.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WebReady.png");
		/// <summary>
		/// The properties run in case-insensitive alphabetical order of their names, which puts
		/// WebServices between the OneWay and TwoWay icons; a new icon goes in at its place in that
		/// order.
		/// </summary>
		[CanBeNull]
		public static Image WebServiceOneWay
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WebServiceOneWay.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WebServiceOneWay.png");
		[CanBeNull]
		public static Image WebServices
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WebServices.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WebServices.png");
		[CanBeNull]
		public static Image WebServiceTwoWay
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WebServiceTwoWay.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WebServiceTwoWay.png");
		[CanBeNull]
		public static Image WebX
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WebX.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WebX.png");
		[CanBeNull]
		public static Image Workflow
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Workflow.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Workflow.png");
		[CanBeNull]
		public static Image WorkflowAnnotation
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowAnnotation.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowAnnotation.png");
		[CanBeNull]
		public static Image WorkflowCallMicroflow
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowCallMicroflow.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowCallMicroflow.png");
		[CanBeNull]
		public static Image WorkflowCallWorkflow
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowCallWorkflow.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowCallWorkflow.png");
		[CanBeNull]
		public static Image WorkflowDecision
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowDecision.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowDecision.png");
		[CanBeNull]
		public static Image WorkflowEndOfBoundaryEventPath
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowEndOfBoundaryEventPath.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowEndOfBoundaryEventPath.png");
		[CanBeNull]
		public static Image WorkflowEndOfParallelSplitPath
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowEndOfParallelSplitPath.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowEndOfParallelSplitPath.png");
		[CanBeNull]
		public static Image WorkflowEndOfSplit
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowEndOfSplit.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowEndOfSplit.png");
		[CanBeNull]
		public static Image WorkflowEventEnd
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowEventEnd.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowEventEnd.png");
		[CanBeNull]
		public static Image WorkflowJumpTo
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowJumpTo.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowJumpTo.png");
		[CanBeNull]
		public static Image WorkflowMicroflowCallWorkflow
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowCallWorkflow.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowCallWorkflow.png");
		[CanBeNull]
		public static Image WorkflowMicroflowCompleteTask
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowCompleteTask.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowCompleteTask.png");
		/// <summary>
		/// Under the default naming of embedded resources, folders become dot-separated segments,
		/// so the second name corresponds to a file in a Dark folder inside Icons with exactly the
		/// same file name as the light one.
		/// </summary>
		[CanBeNull]
		public static Image WorkflowMicroflowCreateConflictResolutionOptions
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowCreateConflictResolutionOptions.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowCreateConflictResolutionOptions.png");
		[CanBeNull]
		public static Image WorkflowMicroflowLock
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowLock.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowLock.png");
		[CanBeNull]
		public static Image WorkflowMicroflowNotifyWorkflow
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowNotifyWorkflow.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowNotifyWorkflow.png");
		[CanBeNull]
		public static Image WorkflowMicroflowOpenUserTaskPage
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowOpenUserTaskPage.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowOpenUserTaskPage.png");
		[CanBeNull]
		public static Image WorkflowMicroflowOpenWorkflowPage
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowOpenWorkflowPage.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowOpenWorkflowPage.png");
		[CanBeNull]
		public static Image WorkflowMicroflowResolveConflict
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowResolveConflict.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowResolveConflict.png");
		[CanBeNull]
		public static Image WorkflowMicroflowRetrieveWorkflowActivityRecords
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowRetrieveWorkflowActivityRecords.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowRetrieveWorkflowActivityRecords.png");
		[CanBeNull]
		public static Image WorkflowMicroflowRetrieveWorkflowData
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowRetrieveWorkflowData.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowRetrieveWorkflowData.png");
		[CanBeNull]
		public static Image WorkflowMicroflowRetrieveWorkflowObject
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowRetrieveWorkflowObject.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowRetrieveWorkflowObject.png");
		[CanBeNull]
		public static Image WorkflowMicroflowUnlock
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowUnlock.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowUnlock.png");
		[CanBeNull]
		public static Image WorkflowMicroflowWorkflowOperation
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMicroflowWorkflowOperation.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMicroflowWorkflowOperation.png");
		[CanBeNull]
		public static Image WorkflowMultiUserTask
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowMultiUserTask.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowMultiUserTask.png");
		[CanBeNull]
		public static Image WorkflowParallelSplit
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowParallelSplit.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowParallelSplit.png");
		[CanBeNull]
		public static Image WorkflowTimer
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowTimer.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowTimer.png");
		[CanBeNull]
		public static Image WorkflowUserTask
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowUserTask.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowUserTask.png");
		[CanBeNull]
		public static Image WorkflowWaitForNotification
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WorkflowWaitForNotification.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WorkflowWaitForNotification.png");
		[CanBeNull]
		public static Image Wrench
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Wrench.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Wrench.png");
		[CanBeNull]
		public static Image WriteRight
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.WriteRight.png",
				"Zenranix.Modeler.Theming.Icons.Dark.WriteRight.png");
		[CanBeNull]
		public static Image XML
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.XML.png",
				"Zenranix.Modeler.Theming.Icons.Dark.XML.png");
		[CanBeNull]
		public static Image Xray
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Xray.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Xray.png");
		[CanBeNull]
		public static Image YellowLight
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.YellowLight.png",
				"Zenranix.Modeler.Theming.Icons.Dark.YellowLight.png");
		[CanBeNull]
		public static Image Zero
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.Zero.png",
				"Zenranix.Modeler.Theming.Icons.Dark.Zero.png");
		[CanBeNull]
		public static Image ZoomIn
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.ZoomIn.png",
				"Zenranix.Modeler.Theming.Icons.Dark.ZoomIn.png");
		/// <summary>
		/// Last of the icon properties. The fields that follow are static, so one set of them
		/// serves every property of this partial class.
		/// </summary>
		[CanBeNull]
		public static Image ZoomOut
			=> GetImage(
				"Zenranix.Modeler.Theming.Icons.ZoomOut.png",
				"Zenranix.Modeler.Theming.Icons.Dark.ZoomOut.png");

		/// <summary>
		/// Resources are read from the assembly that defines this class. The names above must
		/// therefore match resource names embedded in this assembly exactly, and the compiler does
		/// not catch a misspelled name.
		/// </summary>
		private static readonly Assembly assembly = typeof(EtoIcons).Assembly;
		/// <summary>
		/// This flag is read once, when the class is first initialized, so a theme switched later
		/// is not seen here for the rest of the process.
		/// </summary>
		private static readonly bool isDarkModeEnabled = ThemeManager.CurrentTheme == Theme.Dark;
		/// <summary>
		/// ConcurrentDictionary lets several threads read and add without extra locking. The field
		/// is not readonly, so assigning a new dictionary would drop every entry for all readers.
		/// </summary>
		private static ConcurrentDictionary<string, Image> images = new ConcurrentDictionary<string, Image>();
		/// <summary>
		/// This map is keyed by Image instance, so two distinct Image objects with the same pixels
		/// are separate entries unless Image overrides equality.
		/// </summary>
		private static ConcurrentDictionary<Image, string> imageNames = new ConcurrentDictionary<Image, string>();
	}
}
