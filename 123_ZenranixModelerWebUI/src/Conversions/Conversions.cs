/*
 * One-time project conversions that rewrite existing model data into a newer shape, each
 * overriding Name and Convert from OneTimeConversionBase and changing the project in place. The
 * path and report-pane conversions collect every document they touch and pass each one to FixIDs
 * only after all of their edits are done. The other conversions set fields directly, such as
 * placeholder names, the data view read-only style and sidebar toggle modes, or delete two
 * statistics documents found by fixed qualified names, along with a menu item that targets one of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.RangeSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;
using EntityPathSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.EntityPathSource;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Conversions
{
	[UsedImplicitly]
	internal class PagesPathsToRefsConversion : OneTimeConversionBase
	{
		public override string Name { get { return "PagesPathsToRefsConversion"; } }

		public override void Convert(IProject project)
		{
			// A set, so a document holding many converted objects is passed to FixIDs once.
			var relevantDocuments = new HashSet<IDocument>();

			// Each call runs one type's conversion over every object of that type in the project,
			// in the order listed.
			Call_Back_Pattern<EntityPathSource>(entityPathSource => entityPathSource.ConvertEntityPath());
			Call_Back_Pattern<NewButton>(newButton => newButton.ConvertEntityPath());
			Call_Back_Pattern<ReferenceSetSelector>(referenceSetSelector => referenceSetSelector.ConvertConstrainedBy());

			Call_Back_Pattern<SelectorDatabaseSource>(selectorXPathSource => selectorXPathSource.ConvertConstrainedBy());

			Call_Back_Pattern<AttributeWidget>(memberWidget => memberWidget.ConvertAttributePath());

			Call_Back_Pattern<GridSortItem>(gridSortItem => gridSortItem.ConvertAttributePath());
			Call_Back_Pattern<StaticOrDynamicString>(staticOrDynamicString => staticOrDynamicString.ConvertAttributePath());

			Call_Back_Pattern<ClientTemplateParameter>(clientTemplateParameter => clientTemplateParameter.ConvertAttributePath());
			Call_Back_Pattern<GridColumn>(gridColumn => gridColumn.ConvertAttributePath());

			Call_Back_Pattern<RangeSearchField>(rangeSearchField => rangeSearchField.ConvertPaths());
			Call_Back_Pattern<ListViewSearch>(listViewSearch => listViewSearch.ConvertSearchPaths());
			Call_Back_Pattern<SingleSearchField>(singleSearchField => singleSearchField.ConvertAttributePath());

			Call_Back_Pattern<WidgetValue>(widgetValue => widgetValue.ConvertPaths());

			// FixIDs runs only after every type has been converted, once for each document that
			// held at least one converted object.
			foreach (var document in relevantDocuments)
			{
				FixIDs(document);
			}

			return;

			// Local function capturing project and relevantDocuments; the IDocumentObject
			// constraint is what makes GetDocument available on each object.
			void Call_Back_Pattern<T>(Action<T> applyChanges) where T : class, IDocumentObject {
				foreach (var documentObject in project.GetAllStorageObjects<T>())
				{
					relevantDocuments.Add(documentObject.GetDocument());
					applyChanges(documentObject);
				}
			}
		}
	}

	[UsedImplicitly]
	internal class PlaceholderIdentifiersToNamesConversion : OneTimeConversionBase
	{
		public override string Name { get { return "PlaceholderIdentifiersToNamesConversion"; } }

		public override void Convert(IProject project)
		{
			project.GetDocuments<Layout>(false, true).ForEach(delegate (Layout layout)
			{
				// A missing placeholder identifier is stored as an empty string rather than null.
				layout.OldMainPlaceholderName = layout.MainPlaceholderId?.Name ?? "";
				layout.OldAcceptPlaceholderName = layout.AcceptButtonPlaceholderId?.Name ?? "";
				layout.OldCancelPlaceholderName = layout.CancelButtonPlaceholderId?.Name ?? "";
			});
		}
	}

	[UsedImplicitly]
	internal class ReadOnlyStyleConversion : OneTimeConversionBase
	{
		public override string Name { get { return "ReadOnlyStyleConversion"; } }

		public override void Convert(IProject project)
		{
			project.GetAllStorageObjects<DataView>().ForEach(delegate (DataView dataView)
			{
				// Every DataView is set to Text, whatever style it had before.
				dataView.ReadOnlyStyle = DataViewReadOnlyStyle.Text;
			});
		}
	}

	[UsedImplicitly]
	internal class RemoveReportPaneConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "RemoveReportPaneConversion"; }
		}

		public override void Convert(IProject project)
		{
			HashSet<IDocument> allDocuments = new HashSet<IDocument>();

#pragma warning disable 0618
			// Warning 0618 is the obsolete-member warning for OldReportPane; ToArray takes a
			// snapshot, so the loop walks a fixed list while Replace removes panes from their
			// containers.
			var reportPanes = project.GetAllStorageObjects<OldReportPane>().ToArray();
#pragma warning restore 0618
			foreach (var reportPane in reportPanes) {
				allDocuments.Add(reportPane.GetDocument());

				// Data sets of the pane's report widgets; an entry can be null when a widget has
				// no data set or it does not resolve.
				var dataSets = new HashSet<IDataSet>();
				reportPane.GetAllStorageObjects<ReportWidget>()
					.ForEach(delegate (ReportWidget rw)
					{
						// The pane-level setting is copied onto each report widget before the pane
						// is replaced.
						rw.GenerateOnLoad = reportPane.GenerateOnLoad;
						dataSets.Add(rw.DataSetId?.Resolve(reportPane));
					});

				// Must follow the report widget pass, because the parameter lookup needs the
				// collected data sets.
				reportPane.GetAllStorageObjects<ReportParameter>()
					.ForEach(rp => rp.ParameterId = GuessParameter(rp.OldParameterName, dataSets));

				Replace(reportPane, BuildReplacement(reportPane));
			}

			// FixIDs runs only after all panes are replaced, once for each document that contained
			// a pane.
			allDocuments.ForEach(FixIDs);
		}

		private static DataSetParameterIdentifier GuessParameter(string oldParameterName, IEnumerable<IDataSet> dataSets)
		{
			// Looks up the old parameter name in each data set, skipping null data sets and
			// missing parameters, and takes the Identifier of the result of SingleOrDefaultSafe,
			// or null when that result is null.
			return dataSets.SelectNotNull(ds => ds?.FindParameter(oldParameterName)).SingleOrDefaultSafe()?.Identifier;
		}

		private static IWidget BuildReplacement(OldReportPane reportPane)
		{
			// With one widget missing, the other is returned unchanged; with both missing the
			// result is null, and Replace then just removes the pane.
			if (reportPane.ParameterWidget == null || reportPane.ReportWidget == null)
				return reportPane.ParameterWidget ?? reportPane.ReportWidget;

			// With both present, they go into a new flow in the pane's container, the parameter
			// widget first and the report widget second.
			var verticalFlow = new VerticalFlow(reportPane.Container);
			AddToVerticalFlow(reportPane.ParameterWidget, verticalFlow);
			AddToVerticalFlow(reportPane.ReportWidget, verticalFlow);
			return verticalFlow;
		}

		private static void AddToVerticalFlow(Widget oldWidget, VerticalFlow verticalFlow)
		{
			// A widget that is itself a vertical flow is flattened: its children are added one by
			// one instead of nesting the flow.
			if (oldWidget is VerticalFlow subFlow) {
				subFlow.Widgets.ToArray().ForEach(w => verticalFlow.AddWidget(w));
			}
			else {
				verticalFlow.AddWidget(oldWidget);
			}
		}

		private static void Replace(Widget oldWidget, IWidget newWidget)
		{
			// When both the container and the replacement are flows, the replacement's children
			// are spliced in directly after the old widget. Example: old widget at index 2 with
			// children w0 and w1; they are inserted at 3 and 4, and after the old widget is
			// removed they sit at 2 and 3.
			if (oldWidget.Container is VerticalFlow containerAsFlow && newWidget is VerticalFlow newAsFlow) {
				var indexInContainer = containerAsFlow.Widgets.IndexOf(oldWidget);
				newAsFlow.Widgets.ToArray().ForEach((w, i) => containerAsFlow.InsertWidget(indexInContainer + 1 + i, w));
				containerAsFlow.RemoveChild(oldWidget);
			}
			else if (newWidget != null) {
				oldWidget.Container.ReplaceChild(oldWidget, new[] { newWidget });
			}
			else {
				// No replacement at all, so the pane is simply removed.
				oldWidget.Container.RemoveChild(oldWidget);
			}
		}
	}

	[UsedImplicitly]
	internal class SidebarToggleButtonConversion : OneTimeConversionBase
	{
		public override string Name {
			get { return "SidebarToggleButtonConversion"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var sidebarToggleButton in project.GetAllStorageObjects<SidebarToggleButton>()) {
				// Only layouts with no LayoutCall whose root widget is a ScrollContainer are
				// changed; a button anywhere else is ignored.
				var layout = sidebarToggleButton.GetForm() as Layout;
				if (layout != null && layout.LayoutCall == null) {
					var page = layout.Widget as ScrollContainer;
					if (page != null) {
						// The old region picks the sidebar to update; if that side is null, or the
						// region is neither Left nor Right, nothing changes.
						if (sidebarToggleButton.OldRegion == SidebarToggleRegion.Left &&
						    page.Left != null)
							page.Left.ToggleMode = ConvertToggleMode(sidebarToggleButton.OldMode,
							                                         sidebarToggleButton.OldInitiallyOpen);
						else if (sidebarToggleButton.OldRegion == SidebarToggleRegion.Right &&
						         page.Right != null)
							 page.Right.ToggleMode = ConvertToggleMode(sidebarToggleButton.OldMode,
							                                           sidebarToggleButton.OldInitiallyOpen);
					}
				}
			}
		}

		private ToggleMode ConvertToggleMode(SidebarToggleMode modeStorage, bool initiallyOpen)
		{
			switch (modeStorage)
			{
				case SidebarToggleMode.PushContentAside:
					return ToggleMode.PushContentAside;
				case SidebarToggleMode.SlideOverContent:
					return ToggleMode.SlideOverContent;
				case SidebarToggleMode.ShrinkContent:
					// Only ShrinkContent uses the initially-open flag, which splits it into two
					// target modes.
					return initiallyOpen ? ToggleMode.ShrinkContentInitiallyOpen : ToggleMode.ShrinkContentInitiallyClosed;
				default:
					// Any other mode throws, which aborts this conversion.
					throw new ArgumentOutOfRangeException(nameof(modeStorage), modeStorage, null);
			}
		}
	}

	[UsedImplicitly]
	internal class StatisticsConversion : OneTimeConversionBase
	{
		public override string Name { get { return "StatisticsConversion"; } }

		public override void Convert(IProject project)
		{
			// Resolved by its fixed qualified name; null when the project has no such microflow,
			// and then nothing below this check runs.
			var viewStatisticsMF =
				IdentifierUtil.Resolve<IMicroflow>(
					NamedDocumentIdentifier<MicroflowIdentifier, IMicroflow>.FromString("Administration.ViewStatistics"), project);
			if (viewStatisticsMF != null) {
				// Only the first navigation menu item targeting the microflow is found and
				// deleted, and this happens before the microflow itself is removed.
				MenuItem viewStatisticsItem =
					project.GetNavigation().GetAllStorageObjects<MenuItem>().Where(i => i.Target == viewStatisticsMF)
					       .FirstOrDefault();
				viewStatisticsItem?.Container.DeleteItem(viewStatisticsItem);
				viewStatisticsMF.Container.RemoveDocument(viewStatisticsMF);
			}

			var runtimeStatisticsPage =
				IdentifierUtil.Resolve<Page>(
					NamedDocumentIdentifier<PageIdentifier, Page>.FromString("Administration.RuntimeStatistics"), project);
			// The page is removed whether or not the microflow existed.
			runtimeStatisticsPage?.Container.RemoveDocument(runtimeStatisticsPage);
		}
	}
}
