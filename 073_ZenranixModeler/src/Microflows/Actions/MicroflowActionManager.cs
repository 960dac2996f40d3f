/*
 * Service that merges action categories and action types from all injected providers for display.
 * It also relays each provider's change event as its own ActionTypesChanged event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions;

[Service]
internal class MicroflowActionManager : IMicroflowActionManager
{
	public event Action? ActionTypesChanged;

	private readonly IList<IMicroflowActionProvider> microflowActionProviders;

	public MicroflowActionManager(
		[NotNull] IEnumerable<IMicroflowActionProvider> microflowActionProviders)
	{
		if (microflowActionProviders == null)
		{
			throw new ArgumentNullException(nameof(microflowActionProviders));
		}

		// Providers are copied into a list once. The set stays fixed after construction, and each
		// provider is subscribed exactly once.
		this.microflowActionProviders = microflowActionProviders.ToList();
		foreach (var p in this.microflowActionProviders)
		{
			p.ActionTypesChanged += RaiseActionTypesChanged;
		}
	}

	private void RaiseActionTypesChanged()
	{
		ActionTypesChanged?.Invoke();
	}

	public IEnumerable<IMicroflowActionCategory> GetCategories()
	{
		// Categories with the same name from different providers merge into one that takes the
		// lowest weight; for example, weights 3 and 1 give 1. The merged categories sort by
		// weight, then by name.
		return microflowActionProviders.SelectMany(c => c.Categories)
			.GroupBy(c => c.Name)
			.Select(g => new MicroflowActionCategory(g.Key,
				g.Min(c => c.Weight)))
			.OrderBy(c => c.Weight)
			.ThenBy(c => c.Name);
	}

	public IEnumerable<IMicroflowActionType> GetTypes(string categoryName)
	{
		// Types are gathered into a set before filtering, so a type object offered by several
		// providers is listed once. They are then ordered by name.
		return microflowActionProviders.SelectMany(c => c.Types)
			.ToSet()
			.Where(at => at.Category == categoryName)
			.OrderBy(at => at.Name);
	}

	public IEnumerable<IMicroflowActionType> GetTypes()
	{
		return microflowActionProviders.SelectMany(c => c.Types)
			.ToSet()
			.OrderBy(at => at.Name);
	}
}
