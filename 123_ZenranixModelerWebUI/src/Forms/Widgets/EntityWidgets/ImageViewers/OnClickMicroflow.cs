/*
 * Image viewer click behavior that calls a microflow, holding a MicroflowSettings object with the
 * call's configuration. Checks, controls, task registration and export delegate to those settings,
 * while the config properties describe what the settings support and which entities they see.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
	[UINameAttribute("Call microflow")]
	[ModelClass("Forms", "OnClickMicroflow")]
	public sealed class OnClickMicroflow : OnClickBehavior, IMicroflowSettingsContainer
	{
		[ModelProperty("MicroflowSettings", RetentionType.Container)]
		public MicroflowSettings MicroflowSettings
		{
			get
			{
				return this.microflowSettings;
			}
			
			// Rejects null and sets the new settings' Container to this behavior, so they point
			// back at their owner.
			internal set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this.microflowSettings = value;
				value.Container = this;
			}
		}

		public OnClickMicroflow(DynamicImageViewer container) : base(container)
		{
			// Starts with default settings, so the getter returns an object before any value is
			// set.
			this.microflowSettings = new MicroflowSettings(this, null);
		}

		public override string GetHelpPageName()
		{
			return "image-viewer";
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
			// With onlyPublic the microflowSettings property is left out; otherwise it follows the
			// base properties.
			if (onlyPublic)
			{
				return;
			}
			writer.WritePropertyName("microflowSettings");
			this.MicroflowSettings.WriteSdkObject(typeCache, writer, onlyPublic);
		}

		protected override string GetSdkTypeName()
		{
			return "Pages$OnClickMicroflow";
		}

		/// <summary>
		/// The same settings as MicroflowSettingsConfig, in the form the microflow settings of the
		/// page model take.
		/// </summary>
		public FlowSettingsConfig FlowSettingsConfig
		{
			get
			{
				return new FlowSettingsConfig("On click")
				{
					SupportsValidation = true,
					SupportsProgress = true,
					SupportsAsynchronous = true
				};
			}
		}

		public MicroflowSettingsConfig MicroflowSettingsConfig
		{
			get
			{
				// Built anew on each read, taking Entity and EnclosingEntity from the image viewer
				// at that moment.
				return new MicroflowSettingsConfig("On click")
				{
					SupportsValidation = true,
					SupportsProgress = true,
					SupportsAsynchronous = true,
					Entity = base.Container.GetEntity(),
					EnclosingEntity = base.Container.FindEnclosingEntity()
				};
			}
		}

		public override void Check(IProblems problems)
		{
			this.MicroflowSettings.Check(problems);
			// Adds a warning at the On click property when the image viewer is outside an editable
			// context.
			if (!base.Container.IsInEditableContext())
			{
				problems.AddWarning("Events have no effect inside a non-editable context.", new object[0]).AtProperty(this, "On click");
			}
		}

		public override void CollectControls(IGroup grp)
		{
			this.MicroflowSettings.CollectControls(grp);
		}

		public override void RegisterTasks(TaskRegistry registry)
		{
			// Registers the category named by PropertyName, "On click", with 20 as its second
			// argument, before the settings register their own tasks.
			registry.RegisterCategory(this.MicroflowSettingsConfig.PropertyName, 20f);
			this.MicroflowSettings.RegisterTasks(registry);
		}

		protected override string GetActionType()
		{
			return "callMicroflow";
		}

		protected override void WriteActionParams(JsonWriter writer, IExportContext context)
		{
			this.MicroflowSettings.WriteProperties(writer, context);
		}

		private MicroflowSettings microflowSettings;
	}
}
