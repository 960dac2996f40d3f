/*
 * Adds explicit parameter mappings to page document calls whose callee has more parameters than
 * the call maps. For each unmapped parameter that ParameterResolutionUtil offers, it picks a page
 * variable. It starts with the first available one and swaps in the innermost selection variable
 * whose widget contains the call, when that widget lies deeper than the first choice's. A default
 * variable is never mapped, and IDs are fixed once per processed call.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions;

public class NeverDefaultParameterMappingConversion : OneTimeConversionBase
{
	/// <summary>
	/// Sorts a widget that contains another after it, and nulls first, so ascending order puts the
	/// innermost widget first.
	/// </summary>
	private class WidgetHierarchyComparer : Comparer<Widget>
	{
		public override int Compare(Widget? x, Widget? y)
		{
			if (x is null) return y is null ? 0 : -1;
			if (y is null) return 1;
			if (x.Equals(y)) return 0;
			return x.Contains(y) ? 1 : -1;
		}
	}

	public override string Name => "NeverDefaultParameterMappingConversion";

	private IComparer<Widget> widgetHierarchyComparer = new WidgetHierarchyComparer();

	public override void Convert(IProject project)
	{
		project.GetAllStorageObjects<IPageDocumentCall>()
			.Where(HasImplicitParameterMappings)
			.ForEach(call =>
				{
					var mappedParameters = call.ParameterMappings.Select(m => m.ParameterId.Name).ToArray();
					var implicitlyMappableParameters = ParameterResolutionUtil
						.ParametersWithVariable(call)
						.Where(t => !mappedParameters.Contains(t.Item1.Name))
						.ToArray();
					// Calls with nothing left to map return before FixIDs runs.
					if (!implicitlyMappableParameters.Any()) return;

					implicitlyMappableParameters.ForEach(t =>
					{
						var mapping = call.CreateMapping(t.Item1.Identifier);
						var source = PageVariable.GetAvailableFor(mapping).FirstOrDefault();
						if (source is null) return;
						var bestCandidate = PageVariable.GetAvailableFor(mapping)
							.Where(variable =>
								variable is
								{
									Source: PageVariableSource.Selection,
									WidgetId: not null
								} && variable.WidgetId.Resolve().Contains(call)
							)
							.OrderBy(variable => variable.WidgetId.Resolve(), widgetHierarchyComparer)
							.FirstOrDefault();

						// Example: if the first choice has no widget, or its widget contains the
						// candidate's widget, the more deeply nested selection wins; if the first
						// choice is nested deeper than the candidate, it is kept.
						if (bestCandidate?.WidgetId?.Resolve() is { } candidateWidget
							&& (source.WidgetId?.Resolve() is not { } sourceWidget
								|| sourceWidget.Contains(candidateWidget)))
						{ source = bestCandidate; }

						if (source.IsDefault) return;

						mapping.Variable = source;
						call.AddMapping(mapping);
					});

					FixIDs(call);
				}
			);
	}

	private static bool HasImplicitParameterMappings(IPageDocumentCall call)
	{
		var target = call.Callee;
		// True when the callee exists and, for example, has 3 parameters while the call maps only
		// 1.
		return target != null && call.ParameterMappings.Count() < target.GetParameters().Count();
	}
}
