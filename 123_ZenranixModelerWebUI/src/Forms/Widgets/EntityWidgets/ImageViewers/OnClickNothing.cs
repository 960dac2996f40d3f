/*
 * Image viewer click behavior that does nothing. It has no settings, checks, controls or tasks,
 * and exports action type "doNothing" with empty params under SDK type Pages$OnClickNothing.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
	[UINameAttribute("Do nothing")]
	[ModelClass("Forms", "OnClickNothing")]
	public sealed class OnClickNothing : OnClickBehavior
	{
		public OnClickNothing(DynamicImageViewer container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "image-viewer";
		}

		/// <summary>
		/// Writes only what the base writes, which is nothing.
		/// </summary>
		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
		}

		protected override string GetSdkTypeName()
		{
			return "Pages$OnClickNothing";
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
			// The type value that WriteProperties places in the exported action object.
			return "doNothing";
		}

		protected override void WriteActionParams(JsonWriter writer, IExportContext context)
		{
		}
	}
}
