/*
 * Runs once over a project and visits every stored Widget. Only ReferenceSelector and DropDown
 * instances are passed to the inherited FixIDs helper, and every other widget kind is left
 * unchanged.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class FixIDsOfDropDownEmptyOptionTextsConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "FixIDsOfDropDownEmptyOptionTextsConversion"; }
        }

        public override void Convert(IProject project)
        {
			var storageObjects = project.GetAllStorageObjects<Widget>();
			foreach (var widget in storageObjects)
			{
				// The type test is the only filter, so a widget of either kind is processed even
				// if its IDs are already correct.
				if (widget is ReferenceSelector || widget is DropDown)
				{
					FixIDs(widget);
				}
			}
		}
    }
}
