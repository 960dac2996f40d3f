/*
 * One-time project conversion that rewrites each microflow and nanoflow parameter mapping returned
 * by GetAllStorageObjects, building its Variable from the old widget id and use-all-pages flag
 * through ToPageVariable and then passing the mapping to FixIDs.
 */
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions
{
	class PageVariableConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return nameof(PageVariableConversion); }
		}

		public override void Convert(IProject project)
		{
			project
				.GetAllStorageObjects<MicroflowParameterMapping>()
				.ForEach(mapping => {
					mapping.Variable = ToPageVariable(mapping, mapping.OldWidgetId, mapping.OldUseAllPages);
					FixIDs(mapping);
				});

			project
				.GetAllStorageObjects<NanoflowParameterMapping>()
				.ForEach(mapping => {
					mapping.Variable = ToPageVariable(mapping, mapping.OldWidgetId, mapping.OldUseAllPages);
					FixIDs(mapping);
				});

		}

		/// <summary>
		/// With an old widget id, this makes a variable pointing at a widget of the same name in
		/// the mapping; without one, it takes the form-parameter variable chosen by
		/// SingleOrDefaultSafe, or, if that yields null, a variable with no widget and useAllPages
		/// false.
		/// </summary>
		private static PageVariable ToPageVariable(IPageVariableContainer mapping, LocalIdentifier<EntityWidget> widgetId, bool useAllPages)
		{
			return widgetId != null ?
				new PageVariable(mapping, new LocalIdentifier<Forms.Widgets.Widget>(mapping, widgetId.Name), useAllPages) :
				PageVariable.GetAvailableFor(mapping).SingleOrDefaultSafe(pv => pv.Source == PageVariableSource.FormParameter) ?? new PageVariable(mapping, null, false);
		}
	}
}
