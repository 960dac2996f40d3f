using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions;

/// <summary>
/// Describes a type of action shown in the microflow editor
/// </summary>
/// <typeparam name="T">Type of action</typeparam>
public class MicroflowActionType<T>: IMicroflowActionType where T: MicroflowAction
{
	[NotNull] private readonly Func<ActionActivity, T> createAction;
	/// <summary>
	/// Optional; when absent, QualifiedName is null.
	/// </summary>
	[CanBeNull] private readonly Func<string> getQualifiedName;

	/// <summary>
	/// Create new
	/// </summary>
	/// <param name="name">Name of the action</param>
	/// <param name="category">Category to display it in</param>
	/// <param name="createAction">A function creating an action with the microflow given as parameter</param>
	/// <param name="imageData">(Optional) the image</param>
	/// <param name="getQualifiedName">(Optional) function that returns the document name of this action type if applicable, e.g. "<c>Module.RestCall_Action</c>"</param>
	public MicroflowActionType(string name, string category, [NotNull] Func<ActionActivity, T> createAction, MicroflowActionImageData imageData = null, Func<string> getQualifiedName = null)
	{
		Name = name;
		Category = category;
		// A null factory is rejected here, so Create never has to check it; the other arguments
		// may be null.
		this.createAction = createAction ?? throw new ArgumentNullException(nameof(createAction));
		ImageData = imageData;
		this.getQualifiedName = getQualifiedName;
	}

	/// <summary>
	/// The name of the action
	/// </summary>
	public string Name { get; }

	/// <summary>
	/// The fully qualified name 
	/// </summary>
	public string QualifiedName => getQualifiedName?.Invoke();

	/// <summary>
	/// The category where it should be displayed
	/// </summary>
	public string Category { get; }

	/// <summary>
	/// A 16 and 24x24 px image that will be displayed in the toolbox
	/// </summary>
	public MicroflowActionImageData ImageData { get; }

	/// <summary>
	/// The kinds of flows the action can be included in, as declared by the allowed flows attribute of the action type.
	/// </summary>
	public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(T));

	/// <summary>
	/// Type of action
	/// </summary>
	public Type ActionType => typeof(T);

	/// <summary>
	/// Create the action for this container
	/// </summary>
	/// <param name="container">The action activity the created action will belong to</param>
	/// <returns>A new action</returns>
	public MicroflowAction Create(ActionActivity container)
	{
		// Each call builds a fresh action; nothing is cached or shared between containers.
		return createAction(container);
	}
}
