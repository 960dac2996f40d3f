/*
 * Image viewer click behavior that enlarges the image. It has no settings, checks, controls or
 * tasks and exports the action type "enlarge" with empty params.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
	[UINameAttribute("Enlarge")]
	[UsedImplicitlyAttribute]
	[ModelClass("Forms", "OnClickEnlarge")]
	public sealed class OnClickEnlarge : OnClickBehavior
	{
		public OnClickEnlarge(DynamicImageViewer container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "image-viewer";
		}

		/// <summary>
		/// Adds no SDK properties of its own beyond the base.
		/// </summary>
		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
		}

		protected override string GetSdkTypeName()
		{
			// Same value the base default would compute from this class name.
			return "Pages$OnClickEnlarge";
		}

		public override void Check(IProblems problems)
		{
		}

		public override void CollectControls(IGroup grp)
		{
		}

		public override void RegisterTasks(TaskRegistry registry)
		{
		}

		protected override string GetActionType()
		{
			return "enlarge";
		}

		protected override void WriteActionParams(JsonWriter writer, IExportContext context)
		{
		}
	}
}
