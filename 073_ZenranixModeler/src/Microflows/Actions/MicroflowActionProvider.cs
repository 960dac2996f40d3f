/*
 * Base for action providers that build their type and category lists lazily on first access. Reset
 * discards both lists so that the next read rebuilds them.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions;

public abstract class MicroflowActionProvider : IMicroflowActionProvider
{
	public event Action? ActionTypesChanged;

	private Lazy<IList<IMicroflowActionType>> types = null!;
	private Lazy<IList<IMicroflowActionCategory>> categories = null!;

	protected MicroflowActionProvider()
	{
		// Because construction only wraps the factories in Lazy, the abstract CreateTypes and
		// CreateCategories run on first read rather than before the subclass constructor finishes.
		Reset();
	}

	protected void Reset()
	{
		types = new Lazy<IList<IMicroflowActionType>>(CreateTypes);
		categories = new Lazy<IList<IMicroflowActionCategory>>(CreateCategories);
	}

	protected abstract IList<IMicroflowActionType> CreateTypes();
	protected abstract IList<IMicroflowActionCategory> CreateCategories();

	public IEnumerable<IMicroflowActionType> Types => types.Value;
	public IEnumerable<IMicroflowActionCategory> Categories => categories.Value;

	/// <summary>
	/// Listeners that reread Types after this event get fresh lists only if Reset was called first.
	/// </summary>
	protected void RaiseActionTypesChanged()
	{
		ActionTypesChanged?.Invoke();
	}
}
