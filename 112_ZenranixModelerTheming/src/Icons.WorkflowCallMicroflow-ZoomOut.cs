/*
 * Provides named images on the partial Icons class as static read-only properties. Each icon has
 * six variants: _Raw, plain, _Unscaled, _Half, _OneAndAHalf and _Double. Every getter only returns
 * the Value of the lazy_ field whose name matches its own. For each icon, a WithSize method maps
 * an IconSize to one of five of those properties and throws NotSupportedException for any other
 * value. GetResourceValue turns an embedded resource of the executing assembly into a Bitmap and
 * returns whatever the supplied converter makes of it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;

namespace Zenranix.Modeler.Theming
{
	public partial class Icons
	{
		/// <summary>
		/// Each getter in this group reads the Value of the lazy_ field with the identical suffix,
		/// so renaming a property means renaming its field too. The _Raw variant has no IconSize
		/// case in WorkflowCallMicroflowWithSize, so callers can reach it only through this
		/// property.
		/// </summary>
		public static System.Drawing.Image WorkflowCallMicroflow_Raw { get { return lazy_WorkflowCallMicroflow_Raw.Value; } }
		public static System.Drawing.Image WorkflowCallMicroflow { get { return lazy_WorkflowCallMicroflow.Value; } }
		public static System.Drawing.Image WorkflowCallMicroflow_Unscaled { get { return lazy_WorkflowCallMicroflow_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowCallMicroflow_Half { get { return lazy_WorkflowCallMicroflow_Half.Value; } }
		public static System.Drawing.Image WorkflowCallMicroflow_OneAndAHalf { get { return lazy_WorkflowCallMicroflow_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowCallMicroflow_Double { get { return lazy_WorkflowCallMicroflow_Double.Value; } }
		
		/// <summary>
		/// Picks one of the five sized WorkflowCallMicroflow properties by going back through the
		/// public getters rather than the fields, so the result is the same as calling that
		/// property directly. IconSize.Normal maps to the unsuffixed property, and NormalUnscaled
		/// maps to _Unscaled.
		/// </summary>
		public static System.Drawing.Image WorkflowCallMicroflowWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowCallMicroflow_Half;
				case IconSize.Normal:
					return Icons.WorkflowCallMicroflow;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowCallMicroflow_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowCallMicroflow_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowCallMicroflow_Double;
				default:
					// Any IconSize outside the five cases ends here. The message formats the enum
					// value, which is its member name, or its number for a value the enum does not
					// define, such as one cast from an int.
					throw new NotSupportedException(string.Format("WorkflowCallMicroflowWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Same six-variant pattern as WorkflowCallMicroflow, backed by the
		/// lazy_WorkflowCallWorkflow fields. _Raw again stays outside the size switch.
		/// </summary>
		public static System.Drawing.Image WorkflowCallWorkflow_Raw { get { return lazy_WorkflowCallWorkflow_Raw.Value; } }
		public static System.Drawing.Image WorkflowCallWorkflow { get { return lazy_WorkflowCallWorkflow.Value; } }
		public static System.Drawing.Image WorkflowCallWorkflow_Unscaled { get { return lazy_WorkflowCallWorkflow_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowCallWorkflow_Half { get { return lazy_WorkflowCallWorkflow_Half.Value; } }
		public static System.Drawing.Image WorkflowCallWorkflow_OneAndAHalf { get { return lazy_WorkflowCallWorkflow_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowCallWorkflow_Double { get { return lazy_WorkflowCallWorkflow_Double.Value; } }
		
		/// <summary>
		/// Returns the WorkflowCallWorkflow property matching iconSize. For example,
		/// IconSize.OneAndAHalf yields WorkflowCallWorkflow_OneAndAHalf.
		/// </summary>
		public static System.Drawing.Image WorkflowCallWorkflowWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowCallWorkflow_Half;
				case IconSize.Normal:
					return Icons.WorkflowCallWorkflow;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowCallWorkflow_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowCallWorkflow_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowCallWorkflow_Double;
				default:
					// The method name is written into the message as literal text, so it must be
					// edited by hand if the method is renamed.
					throw new NotSupportedException(string.Format("WorkflowCallWorkflowWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowDecision variants, each forwarding to the matching lazy_WorkflowDecision field's
		/// Value.
		/// </summary>
		public static System.Drawing.Image WorkflowDecision_Raw { get { return lazy_WorkflowDecision_Raw.Value; } }
		public static System.Drawing.Image WorkflowDecision { get { return lazy_WorkflowDecision.Value; } }
		public static System.Drawing.Image WorkflowDecision_Unscaled { get { return lazy_WorkflowDecision_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowDecision_Half { get { return lazy_WorkflowDecision_Half.Value; } }
		public static System.Drawing.Image WorkflowDecision_OneAndAHalf { get { return lazy_WorkflowDecision_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowDecision_Double { get { return lazy_WorkflowDecision_Double.Value; } }
		
		/// <summary>
		/// Five-way mapping to the WorkflowDecision variants. A Half request returns
		/// WorkflowDecision_Half, and a Double request returns WorkflowDecision_Double.
		/// </summary>
		public static System.Drawing.Image WorkflowDecisionWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowDecision_Half;
				case IconSize.Normal:
					return Icons.WorkflowDecision;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowDecision_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowDecision_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowDecision_Double;
				default:
					// Unlisted sizes, including a new IconSize member added later, throw here
					// instead of falling back to a default image.
					throw new NotSupportedException(string.Format("WorkflowDecisionWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowEventEnd variants, read from the lazy_WorkflowEventEnd fields by name.
		/// </summary>
		public static System.Drawing.Image WorkflowEventEnd_Raw { get { return lazy_WorkflowEventEnd_Raw.Value; } }
		public static System.Drawing.Image WorkflowEventEnd { get { return lazy_WorkflowEventEnd.Value; } }
		public static System.Drawing.Image WorkflowEventEnd_Unscaled { get { return lazy_WorkflowEventEnd_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowEventEnd_Half { get { return lazy_WorkflowEventEnd_Half.Value; } }
		public static System.Drawing.Image WorkflowEventEnd_OneAndAHalf { get { return lazy_WorkflowEventEnd_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowEventEnd_Double { get { return lazy_WorkflowEventEnd_Double.Value; } }
		
		/// <summary>
		/// Selects a WorkflowEventEnd variant by size. NormalUnscaled returns
		/// WorkflowEventEnd_Unscaled, not the plain WorkflowEventEnd.
		/// </summary>
		public static System.Drawing.Image WorkflowEventEndWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowEventEnd_Half;
				case IconSize.Normal:
					return Icons.WorkflowEventEnd;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowEventEnd_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowEventEnd_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowEventEnd_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowEventEndWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowJumpTo variants, with the same field-per-property pairing as the groups above.
		/// </summary>
		public static System.Drawing.Image WorkflowJumpTo_Raw { get { return lazy_WorkflowJumpTo_Raw.Value; } }
		public static System.Drawing.Image WorkflowJumpTo { get { return lazy_WorkflowJumpTo.Value; } }
		public static System.Drawing.Image WorkflowJumpTo_Unscaled { get { return lazy_WorkflowJumpTo_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowJumpTo_Half { get { return lazy_WorkflowJumpTo_Half.Value; } }
		public static System.Drawing.Image WorkflowJumpTo_OneAndAHalf { get { return lazy_WorkflowJumpTo_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowJumpTo_Double { get { return lazy_WorkflowJumpTo_Double.Value; } }
		
		/// <summary>
		/// Same dispatch as the other WithSize methods, here over the WorkflowJumpTo properties.
		/// Adding a size to IconSize needs a new case in every such switch.
		/// </summary>
		public static System.Drawing.Image WorkflowJumpToWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowJumpTo_Half;
				case IconSize.Normal:
					return Icons.WorkflowJumpTo;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowJumpTo_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowJumpTo_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowJumpTo_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowJumpToWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowMicroflowCallWorkflow variants, each returning the Value of its lazy_
		/// counterpart.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowCallWorkflow_Raw { get { return lazy_WorkflowMicroflowCallWorkflow_Raw.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCallWorkflow { get { return lazy_WorkflowMicroflowCallWorkflow.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCallWorkflow_Unscaled { get { return lazy_WorkflowMicroflowCallWorkflow_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCallWorkflow_Half { get { return lazy_WorkflowMicroflowCallWorkflow_Half.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCallWorkflow_OneAndAHalf { get { return lazy_WorkflowMicroflowCallWorkflow_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCallWorkflow_Double { get { return lazy_WorkflowMicroflowCallWorkflow_Double.Value; } }
		
		/// <summary>
		/// Returns the WorkflowMicroflowCallWorkflow property for iconSize. Normal yields the
		/// unsuffixed WorkflowMicroflowCallWorkflow.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowCallWorkflowWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowMicroflowCallWorkflow_Half;
				case IconSize.Normal:
					return Icons.WorkflowMicroflowCallWorkflow;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowMicroflowCallWorkflow_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowMicroflowCallWorkflow_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowMicroflowCallWorkflow_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowMicroflowCallWorkflowWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowMicroflowCompleteTask variants, with the same six suffixes as every other icon.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowCompleteTask_Raw { get { return lazy_WorkflowMicroflowCompleteTask_Raw.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCompleteTask { get { return lazy_WorkflowMicroflowCompleteTask.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCompleteTask_Unscaled { get { return lazy_WorkflowMicroflowCompleteTask_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCompleteTask_Half { get { return lazy_WorkflowMicroflowCompleteTask_Half.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCompleteTask_OneAndAHalf { get { return lazy_WorkflowMicroflowCompleteTask_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowMicroflowCompleteTask_Double { get { return lazy_WorkflowMicroflowCompleteTask_Double.Value; } }
		
		/// <summary>
		/// Maps IconSize to a WorkflowMicroflowCompleteTask variant. A value outside the five cases
		/// throws rather than returning null.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowCompleteTaskWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowMicroflowCompleteTask_Half;
				case IconSize.Normal:
					return Icons.WorkflowMicroflowCompleteTask;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowMicroflowCompleteTask_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowMicroflowCompleteTask_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowMicroflowCompleteTask_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowMicroflowCompleteTaskWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowMicroflowOpenUserTaskPage variants, each forwarding to the lazy_ field with its
		/// exact name.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowOpenUserTaskPage_Raw { get { return lazy_WorkflowMicroflowOpenUserTaskPage_Raw.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenUserTaskPage { get { return lazy_WorkflowMicroflowOpenUserTaskPage.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenUserTaskPage_Unscaled { get { return lazy_WorkflowMicroflowOpenUserTaskPage_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenUserTaskPage_Half { get { return lazy_WorkflowMicroflowOpenUserTaskPage_Half.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenUserTaskPage_OneAndAHalf { get { return lazy_WorkflowMicroflowOpenUserTaskPage_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenUserTaskPage_Double { get { return lazy_WorkflowMicroflowOpenUserTaskPage_Double.Value; } }
		
		/// <summary>
		/// Size dispatch for WorkflowMicroflowOpenUserTaskPage. OneAndAHalf yields the _OneAndAHalf
		/// property.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowOpenUserTaskPageWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowMicroflowOpenUserTaskPage_Half;
				case IconSize.Normal:
					return Icons.WorkflowMicroflowOpenUserTaskPage;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowMicroflowOpenUserTaskPage_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowMicroflowOpenUserTaskPage_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowMicroflowOpenUserTaskPage_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowMicroflowOpenUserTaskPageWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowMicroflowOpenWorkflowPage variants, read through their paired lazy_ fields.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowOpenWorkflowPage_Raw { get { return lazy_WorkflowMicroflowOpenWorkflowPage_Raw.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenWorkflowPage { get { return lazy_WorkflowMicroflowOpenWorkflowPage.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenWorkflowPage_Unscaled { get { return lazy_WorkflowMicroflowOpenWorkflowPage_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenWorkflowPage_Half { get { return lazy_WorkflowMicroflowOpenWorkflowPage_Half.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenWorkflowPage_OneAndAHalf { get { return lazy_WorkflowMicroflowOpenWorkflowPage_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowMicroflowOpenWorkflowPage_Double { get { return lazy_WorkflowMicroflowOpenWorkflowPage_Double.Value; } }
		
		/// <summary>
		/// Chooses among the WorkflowMicroflowOpenWorkflowPage variants by size. _Raw cannot be
		/// selected here.
		/// </summary>
		public static System.Drawing.Image WorkflowMicroflowOpenWorkflowPageWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowMicroflowOpenWorkflowPage_Half;
				case IconSize.Normal:
					return Icons.WorkflowMicroflowOpenWorkflowPage;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowMicroflowOpenWorkflowPage_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowMicroflowOpenWorkflowPage_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowMicroflowOpenWorkflowPage_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowMicroflowOpenWorkflowPageWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowParallelSplit variants, in the same shape as the groups above.
		/// </summary>
		public static System.Drawing.Image WorkflowParallelSplit_Raw { get { return lazy_WorkflowParallelSplit_Raw.Value; } }
		public static System.Drawing.Image WorkflowParallelSplit { get { return lazy_WorkflowParallelSplit.Value; } }
		public static System.Drawing.Image WorkflowParallelSplit_Unscaled { get { return lazy_WorkflowParallelSplit_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowParallelSplit_Half { get { return lazy_WorkflowParallelSplit_Half.Value; } }
		public static System.Drawing.Image WorkflowParallelSplit_OneAndAHalf { get { return lazy_WorkflowParallelSplit_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowParallelSplit_Double { get { return lazy_WorkflowParallelSplit_Double.Value; } }
		
		/// <summary>
		/// Returns the WorkflowParallelSplit property for iconSize. Double returns
		/// WorkflowParallelSplit_Double.
		/// </summary>
		public static System.Drawing.Image WorkflowParallelSplitWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowParallelSplit_Half;
				case IconSize.Normal:
					return Icons.WorkflowParallelSplit;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowParallelSplit_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowParallelSplit_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowParallelSplit_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowParallelSplitWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// WorkflowUserTask variants, each getter returning its lazy_WorkflowUserTask field's
		/// Value.
		/// </summary>
		public static System.Drawing.Image WorkflowUserTask_Raw { get { return lazy_WorkflowUserTask_Raw.Value; } }
		public static System.Drawing.Image WorkflowUserTask { get { return lazy_WorkflowUserTask.Value; } }
		public static System.Drawing.Image WorkflowUserTask_Unscaled { get { return lazy_WorkflowUserTask_Unscaled.Value; } }
		public static System.Drawing.Image WorkflowUserTask_Half { get { return lazy_WorkflowUserTask_Half.Value; } }
		public static System.Drawing.Image WorkflowUserTask_OneAndAHalf { get { return lazy_WorkflowUserTask_OneAndAHalf.Value; } }
		public static System.Drawing.Image WorkflowUserTask_Double { get { return lazy_WorkflowUserTask_Double.Value; } }
		
		/// <summary>
		/// Maps IconSize to a WorkflowUserTask variant, using the same five cases as the other
		/// WithSize methods.
		/// </summary>
		public static System.Drawing.Image WorkflowUserTaskWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.WorkflowUserTask_Half;
				case IconSize.Normal:
					return Icons.WorkflowUserTask;
				case IconSize.NormalUnscaled:
					return Icons.WorkflowUserTask_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.WorkflowUserTask_OneAndAHalf;
				case IconSize.Double:
					return Icons.WorkflowUserTask_Double;
				default:
					throw new NotSupportedException(string.Format("WorkflowUserTaskWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Wrench variants. The suffix scheme matches the workflow icons, so generic code can build
		/// property names the same way.
		/// </summary>
		public static System.Drawing.Image Wrench_Raw { get { return lazy_Wrench_Raw.Value; } }
		public static System.Drawing.Image Wrench { get { return lazy_Wrench.Value; } }
		public static System.Drawing.Image Wrench_Unscaled { get { return lazy_Wrench_Unscaled.Value; } }
		public static System.Drawing.Image Wrench_Half { get { return lazy_Wrench_Half.Value; } }
		public static System.Drawing.Image Wrench_OneAndAHalf { get { return lazy_Wrench_OneAndAHalf.Value; } }
		public static System.Drawing.Image Wrench_Double { get { return lazy_Wrench_Double.Value; } }
		
		/// <summary>
		/// Size dispatch over the Wrench properties. Half returns Wrench_Half.
		/// </summary>
		public static System.Drawing.Image WrenchWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.Wrench_Half;
				case IconSize.Normal:
					return Icons.Wrench;
				case IconSize.NormalUnscaled:
					return Icons.Wrench_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.Wrench_OneAndAHalf;
				case IconSize.Double:
					return Icons.Wrench_Double;
				default:
					throw new NotSupportedException(string.Format("WrenchWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// XML variants, each one backed by the lazy_XML field of the same suffix.
		/// </summary>
		public static System.Drawing.Image XML_Raw { get { return lazy_XML_Raw.Value; } }
		public static System.Drawing.Image XML { get { return lazy_XML.Value; } }
		public static System.Drawing.Image XML_Unscaled { get { return lazy_XML_Unscaled.Value; } }
		public static System.Drawing.Image XML_Half { get { return lazy_XML_Half.Value; } }
		public static System.Drawing.Image XML_OneAndAHalf { get { return lazy_XML_OneAndAHalf.Value; } }
		public static System.Drawing.Image XML_Double { get { return lazy_XML_Double.Value; } }
		
		/// <summary>
		/// Returns the XML variant for iconSize. The exception message names XMLWithSize for
		/// unsupported values.
		/// </summary>
		public static System.Drawing.Image XMLWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.XML_Half;
				case IconSize.Normal:
					return Icons.XML;
				case IconSize.NormalUnscaled:
					return Icons.XML_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.XML_OneAndAHalf;
				case IconSize.Double:
					return Icons.XML_Double;
				default:
					throw new NotSupportedException(string.Format("XMLWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Yellowlight variants, forwarding to the lazy_Yellowlight fields.
		/// </summary>
		public static System.Drawing.Image Yellowlight_Raw { get { return lazy_Yellowlight_Raw.Value; } }
		public static System.Drawing.Image Yellowlight { get { return lazy_Yellowlight.Value; } }
		public static System.Drawing.Image Yellowlight_Unscaled { get { return lazy_Yellowlight_Unscaled.Value; } }
		public static System.Drawing.Image Yellowlight_Half { get { return lazy_Yellowlight_Half.Value; } }
		public static System.Drawing.Image Yellowlight_OneAndAHalf { get { return lazy_Yellowlight_OneAndAHalf.Value; } }
		public static System.Drawing.Image Yellowlight_Double { get { return lazy_Yellowlight_Double.Value; } }
		
		/// <summary>
		/// Chooses a Yellowlight variant. Normal returns the unsuffixed Yellowlight, and
		/// NormalUnscaled returns Yellowlight_Unscaled.
		/// </summary>
		public static System.Drawing.Image YellowlightWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.Yellowlight_Half;
				case IconSize.Normal:
					return Icons.Yellowlight;
				case IconSize.NormalUnscaled:
					return Icons.Yellowlight_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.Yellowlight_OneAndAHalf;
				case IconSize.Double:
					return Icons.Yellowlight_Double;
				default:
					throw new NotSupportedException(string.Format("YellowlightWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// Zero variants, each getter returning the matching lazy_Zero field's Value.
		/// </summary>
		public static System.Drawing.Image Zero_Raw { get { return lazy_Zero_Raw.Value; } }
		public static System.Drawing.Image Zero { get { return lazy_Zero.Value; } }
		public static System.Drawing.Image Zero_Unscaled { get { return lazy_Zero_Unscaled.Value; } }
		public static System.Drawing.Image Zero_Half { get { return lazy_Zero_Half.Value; } }
		public static System.Drawing.Image Zero_OneAndAHalf { get { return lazy_Zero_OneAndAHalf.Value; } }
		public static System.Drawing.Image Zero_Double { get { return lazy_Zero_Double.Value; } }
		
		/// <summary>
		/// Size dispatch for Zero, with the same mapping and the same throw for unlisted sizes as
		/// the other icons.
		/// </summary>
		public static System.Drawing.Image ZeroWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.Zero_Half;
				case IconSize.Normal:
					return Icons.Zero;
				case IconSize.NormalUnscaled:
					return Icons.Zero_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.Zero_OneAndAHalf;
				case IconSize.Double:
					return Icons.Zero_Double;
				default:
					throw new NotSupportedException(string.Format("ZeroWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// ZoomIn variants, read from the identically suffixed lazy_ fields.
		/// </summary>
		public static System.Drawing.Image ZoomIn_Raw { get { return lazy_ZoomIn_Raw.Value; } }
		public static System.Drawing.Image ZoomIn { get { return lazy_ZoomIn.Value; } }
		public static System.Drawing.Image ZoomIn_Unscaled { get { return lazy_ZoomIn_Unscaled.Value; } }
		public static System.Drawing.Image ZoomIn_Half { get { return lazy_ZoomIn_Half.Value; } }
		public static System.Drawing.Image ZoomIn_OneAndAHalf { get { return lazy_ZoomIn_OneAndAHalf.Value; } }
		public static System.Drawing.Image ZoomIn_Double { get { return lazy_ZoomIn_Double.Value; } }
		
		/// <summary>
		/// Returns the ZoomIn property for iconSize. For example, IconSize.Double returns
		/// ZoomIn_Double.
		/// </summary>
		public static System.Drawing.Image ZoomInWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.ZoomIn_Half;
				case IconSize.Normal:
					return Icons.ZoomIn;
				case IconSize.NormalUnscaled:
					return Icons.ZoomIn_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.ZoomIn_OneAndAHalf;
				case IconSize.Double:
					return Icons.ZoomIn_Double;
				default:
					throw new NotSupportedException(string.Format("ZoomInWithSize does not support size {0}", iconSize));
			}
		}
		/// <summary>
		/// ZoomOut variants, in the same six-property shape as every icon above.
		/// </summary>
		public static System.Drawing.Image ZoomOut_Raw { get { return lazy_ZoomOut_Raw.Value; } }
		public static System.Drawing.Image ZoomOut { get { return lazy_ZoomOut.Value; } }
		public static System.Drawing.Image ZoomOut_Unscaled { get { return lazy_ZoomOut_Unscaled.Value; } }
		public static System.Drawing.Image ZoomOut_Half { get { return lazy_ZoomOut_Half.Value; } }
		public static System.Drawing.Image ZoomOut_OneAndAHalf { get { return lazy_ZoomOut_OneAndAHalf.Value; } }
		public static System.Drawing.Image ZoomOut_Double { get { return lazy_ZoomOut_Double.Value; } }
		
		/// <summary>
		/// Maps IconSize to a ZoomOut variant. _Raw is again reachable only through its own
		/// property.
		/// </summary>
		public static System.Drawing.Image ZoomOutWithSize(IconSize iconSize)
		{
			switch (iconSize)
			{
				case IconSize.Half:
					return Icons.ZoomOut_Half;
				case IconSize.Normal:
					return Icons.ZoomOut;
				case IconSize.NormalUnscaled:
					return Icons.ZoomOut_Unscaled;
				case IconSize.OneAndAHalf:
					return Icons.ZoomOut_OneAndAHalf;
				case IconSize.Double:
					return Icons.ZoomOut_Double;
				default:
					throw new NotSupportedException(string.Format("ZoomOutWithSize does not support size {0}", iconSize));
			}
		}

		/// <summary>
		/// Loads the embedded resource named resourceName, decodes it into a Bitmap, and returns
		/// iconConverter's result for that Bitmap. The converter decides the final image, so the
		/// returned object may or may not be the decoded Bitmap itself.
		/// </summary>
		static Image GetResourceValue(string resourceName, Func<Image, Image> iconConverter)
		{
			// GetExecutingAssembly is the assembly that contains this code, so the resource must
			// be embedded in that assembly rather than in the caller's. The name must match the
			// manifest resource name exactly, and the match is case-sensitive.
			var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
			// GetManifestResourceStream returns null for an unknown name instead of throwing. This
			// check turns that case into an exception that names the resource.
			if (resourceStream == null)
			{
				throw new InvalidOperationException("Can't get resource stream for '" + resourceName + "'. Make sure its 'Build action' is set to 'Embedded Resource'.");
			}
			// The stream is not disposed here. A GDI+ Bitmap created from a stream needs that
			// stream to stay open for as long as the Bitmap is used.
			var image = new Bitmap(resourceStream);
			// Whatever iconConverter returns is passed straight back, with no null check and no
			// change.
			return iconConverter(image);
		}
	}
}
