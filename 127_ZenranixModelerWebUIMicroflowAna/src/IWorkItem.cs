using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer;

/// <summary>
/// Represents a work item that can be processed. Processing the work item may yield further work items,
/// which represent the child nodes of the work item.
/// </summary>
/// <typeparam name="TWork">The underlying work item type.</typeparam>
/// <typeparam name="TResult">The result of the work item computation.</typeparam>
public interface IWorkItem<TWork, TResult>
{
	/// <summary>
	/// Gets a unique key for the work that's to be done. This is used for caching the calculation results.
	/// </summary>
	string Key { get; }

	/// <summary>
	/// Gets the work item that caused this work item to be created. This can be null.
	/// </summary>
	[CanBeNull]
	TWork? Parent { get; }

	/// <summary>
	/// Gets or sets whether the result of this work item can be cached globally.
	/// The result is still cached on the thread the work was done, but we don't cache the result globally,
	/// so that another thread can still process the work item.
	/// </summary>
	bool CacheGlobally { get; set; }

	/// <summary>
	/// Returns the conservative result of the work item computation.
	/// This is used for recursive calls to the same stateful microflow.
	/// </summary>
	/// <returns>The conservative result.</returns>
	TResult GetConservativeResult();
}
