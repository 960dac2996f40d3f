/*
 * Holds the single child widget of a data view. Only tables, data views, data grids and template
 * grids may be dropped into it, and Check reports an error when no widget has been placed.
 * ContainingWidget returns the owning data view so that lookups from inside the zone reach it.
 */
using System;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.DataViews
{
	[UINameAttribute("Data view contents")]
	[ModelClass("DocumentTemplates", "DataViewDropZone", SdkName="DocumentTemplates$DataViewContents")]
	public sealed class MxDataViewDropZone : DropZone<MxDataView>
	{
		public override Widget ContainingWidget
		{
			get
			{
				return Container;
			}
		}

		public override Type[] GetAcceptedTypes()
		{
			return new Type[]
			{
				typeof(MxTable),
				typeof(MxDataView),
				typeof(MxDataGrid),
				typeof(MxTemplateGrid)
			};
		}

		internal override void Check(IProblems problems)
		{
			base.Check(problems);
			// An empty data view is an error, not just a warning.
			if (Widget == null)
			{
				problems.AddError(ProblemDescriptions.CE0424__DATA_VIEW_EMPTY).At(this);
			}
		}

		public MxDataViewDropZone(MxDataView container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "data-view-document-template";
		}
	}
}
