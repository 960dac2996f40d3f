/*
 * Abstract click behavior of a dynamic image viewer, one subclass per choice. Subclasses supply
 * checks, property controls, task registration, an action type and action parameters;
 * WriteProperties wraps the last two into the exported action object.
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
	[ModelClass("Forms", "OnClickBehavior")]
	public abstract class OnClickBehavior : DocumentObject<DynamicImageViewer>
	{
		public override string GetHelpPageName()
		{
			return "image-viewer";
		}

		public abstract void Check(IProblems problems);

		public abstract void CollectControls(IGroup grp);

		protected virtual string GetSdkTypeName()
		{
			// Runtime class name prefixed with "Pages$", so OnClickNothing would give
			// "Pages$OnClickNothing".
			return "Pages$" + GetType().Name;
		}

		protected virtual void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
		}

		/// <summary>
		/// Writes an "action" property holding "type" from GetActionType and a "params" object
		/// filled by WriteActionParams.
		/// </summary>
		public void WriteProperties(JsonWriter writer, IExportContext context)
		{
			writer.WritePropertyName("action");
			writer.WriteStartObject();
			writer.WriteProperty("type", this.GetActionType());
			writer.WriteStartObjectProperty("params");
			this.WriteActionParams(writer, context);
			writer.WriteEndObject();
		}

		protected abstract string GetActionType();

		protected abstract void WriteActionParams(JsonWriter writer, IExportContext context);

		public abstract void RegisterTasks(TaskRegistry registry);

		protected OnClickBehavior(DynamicImageViewer container) : base(container)
		{
		}
	}
}
