/*
 * Replaces two legacy widget kinds in every form with their button-based successors: old external
 * links become web link buttons, and old microflow triggers become action buttons. Convert walks
 * each widget container of each form and passes every widget through ConvertWidget. ConvertWidget
 * dispatches on the runtime type. Each converter builds the new widget on the same container,
 * copies the shared base properties, maps the specific fields, and then calls FixIDs on the
 * result.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Conversion;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Conversion;

namespace Zenranix.Modeler.WebUI.Conversions
{
	internal class DesktopWidgetConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "DesktopWidgetConversion"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var form in project.GetDocuments<FormBase>(false, true))
			{
				foreach (var container in form.GetAllStorageObjects<IWidgetContainer>())
				{
					// The lambda captures the container so that each replacement is constructed
					// with the same owner as the widget it replaces; a widget of any other type is
					// returned unchanged.
					container.UpdateEachProperty<Widget>(oldWidget => ConvertWidget(container, oldWidget));
				}
			}
		}

		private Widget ConvertWidget(IWidgetContainer container, Widget widget)
		{
			var externalLink = widget as OldExternalLink;

			if (externalLink != null) return ConvertExternalLink(container, externalLink);

			var trigger = widget as OldMicroflowTrigger;

			if (trigger != null) return ConvertMicroflowTrigger(container, trigger);

			return widget;
		}

		private Widget ConvertExternalLink(IWidgetContainer container, OldExternalLink externalLink)
		{
			var newWidget = new LinkButton(container);

			CopyWidgetProperties(externalLink, newWidget);

			newWidget.LinkType = LinkType.Web;

			newWidget.Address.AttributePath = externalLink.UrlAttributePath;
			newWidget.Address.Value = externalLink.Url;
			// The address counts as dynamic exactly when the old link had a URL attribute path;
			// with a null path, the static Url value is the one that applies.
			newWidget.Address.IsDynamic = externalLink.UrlAttributePath != null;

			// The caption is first created with empty text so that MakeEqualTo can copy the old
			// caption text into its Value.
			newWidget.OldCaption = new StaticOrDynamicText(newWidget, "", "", false);
			newWidget.OldCaption.Value.MakeEqualTo(externalLink.CaptionText);
			newWidget.OldCaption.AttributePath = externalLink.CaptionAttributePath;
			newWidget.OldCaption.IsDynamic = externalLink.CaptionAttributePath != null;

			// Only the Link render mode keeps link rendering; every other old render mode becomes
			// a button.
			newWidget.RenderType = externalLink.RenderMode == RenderModeType.Link ? RenderType.Link : RenderType.Button;

			newWidget.OldImageId = externalLink.ImageId;

			FixIDs(newWidget);

			return newWidget;
		}

		private Widget ConvertMicroflowTrigger(IWidgetContainer container, OldMicroflowTrigger microflowTrigger)
		{
			var newWidget = new ActionButton(container, false);

			CopyWidgetProperties(microflowTrigger, newWidget);

			// When the trigger had no microflow settings, no call-microflow action is assigned and
			// the button keeps whatever action its constructor gave it.
			if (microflowTrigger.OnClickMicroflowSettings != null)
				newWidget.Action = new Forms.Actions.CallMicroflowClientAction(newWidget) { MicroflowSettings = microflowTrigger.OnClickMicroflowSettings };
			newWidget.OldConditionSettings = microflowTrigger.OldConditionSettings;

			newWidget.OldCaption = new StaticOrDynamicText(newWidget, "", "", false);
			newWidget.OldCaption.Value.MakeEqualTo(microflowTrigger.CaptionText);
			// The old trigger's caption has no attribute path here, so the caption is always
			// static.
			newWidget.OldCaption.IsDynamic = false;

			newWidget.RenderType = microflowTrigger.RenderMode == RenderModeType.Link ? RenderType.Link : RenderType.Button;

			newWidget.OldImageId = microflowTrigger.ImageId;

			FixIDs(newWidget);

			return newWidget;
		}

		private static void CopyWidgetProperties(Widget oldWidget, Widget newWidget)
		{
			// Only these five base properties are shared by both conversions; the ID carries over
			// so the replacement keeps the old widget's identity.
			newWidget.ID = oldWidget.ID;
			newWidget.Class = oldWidget.Class;
			newWidget.Style = oldWidget.Style;
			newWidget.TabIndex = oldWidget.TabIndex;
			newWidget.Name = oldWidget.Name;
		}
	}
}
