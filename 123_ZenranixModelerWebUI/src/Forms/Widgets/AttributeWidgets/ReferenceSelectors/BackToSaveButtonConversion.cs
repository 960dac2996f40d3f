/*
 * One-time project conversion that turns back buttons into save buttons on every page that some
 * selector uses as its select page. Each back button is replaced in its container by a save button
 * that copies its style, caption, class, visibility, image, name, render type and tab index.
 * FixIDs then runs on the replacement.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
	class BackToSaveButtonConversion : OneTimeConversionBase
	{
		public override string Name { get { return "BackToSaveButtonConversion"; } }

		public override void Convert(IProject project)
		{
			var popups = project.GetAllStorageObjects<SelectorBase>()
				.SelectNotNull(x => x.SelectPageSettings.PageId.ApplyResolve(project)).Distinct();
			foreach (var popup in popups)
			{
				foreach (var button in popup.GetAllStorageObjects<BackButton>())
				{
					// The new ID is derived from the old button's ID and the conversion name.
					var replacement = new SaveButton(button.Container, false)
					{
						ID = GuidUtil.Create(button.ID, Name),
						ButtonStyle = button.ButtonStyle,
						OldCaption = button.OldCaption,
						Class = button.Class,
						ConditionalVisibilitySettings = button.ConditionalVisibilitySettings,
						OldImageId = button.OldImageId,
						Name = button.Name,
						RenderType = button.RenderType,
						Style = button.Style,
						TabIndex = button.TabIndex
					};
					button.Container.ReplaceChild(button, new[] { replacement });
					FixIDs(replacement);
				}
			}
		}
	}
}
