/*
 * Flattens single-child vertical flows in every form by replacing each such flow, inside its
 * widget container, with the one widget it holds.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;

namespace Zenranix.Modeler.WebUI.Conversions
{
	internal class EliminateVerticalFlowsThatContainOnlyOneWidgetConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "EliminateVerticalFlowsThatContainOnlyOneWidgetConversion"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var form in project.GetDocuments<FormBase>(false, true))
			{
				foreach (var container in form.GetAllStorageObjects<IWidgetContainer>())
				{
					container.UpdateEachProperty<Widget>(ConvertWidget);
				}
			}
		}

		private static Widget ConvertWidget(Widget widget)
		{
			var verticalFlow = widget as VerticalFlow;

			// A flow holding exactly one widget is replaced by that widget. For example, a flow
			// containing only a text box becomes that text box. A flow with zero or with two or
			// more children is kept.
			if (verticalFlow != null && verticalFlow.Widgets.Count == 1)
			{
				return verticalFlow.Widgets[0];
			}

			return widget;
		}
	}
}
