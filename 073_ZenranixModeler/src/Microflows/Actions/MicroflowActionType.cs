using System;
using System.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions;

/// <summary>
/// Describes an action that is available in the microflow editor.
/// This action is passed as a 'template' to creator classes (such as MicroflowActionManager).
/// The idea is that only the template has to be registered somewhere,
/// and the editor can perform manipulations on the template.
/// </summary>
public class MicroflowActionType<T> : IMicroflowActionType
	where T : MicroflowAction
{
	private readonly Func<ActionActivity, T> createAction;

	/// <summary>
	/// Creates a new action type. The CustomIcon and EtoCustomIcon allow to override the standard icon provider,
	/// which determines the icons from the microflow action type class.
	/// </summary>
	/// <param name="createAction">Function that returns a new instance of <typeparamref name="T"/>.</param>
	public MicroflowActionType(string name, string category,
		[NotNull] Func<ActionActivity, T> createAction) : this(name, category, null, null, createAction)
	{
	}

	/// <summary>
	/// Creates a new action type. The CustomIcon and EtoCustomIcon allow to override the standard icon provider,
	/// which determines the icons from the microflow action type class.
	/// </summary>
	/// <param name="createAction">Function that returns a new instance of <typeparamref name="T"/>.</param>
	public MicroflowActionType(string name, string category,
		Image? customIcon, Eto.Drawing.Image? customEtoIcon,
		[NotNull] Func<ActionActivity, T> createAction)
	{
		Name = name;
		Category = category;
		// Only createAction is checked for null; name, category and the icons may be null.
		this.createAction = createAction ?? throw new ArgumentNullException(nameof(createAction));
		CustomIcon = customIcon;
		CustomEtoIcon = customEtoIcon;
	}

	public string Name { get; }
	public string Category { get; }

#nullable enable
	/// <summary>
	/// Custom icon used to override the provider.
	/// </summary>
	public Image? CustomIcon { get; }

	public Eto.Drawing.Image? CustomEtoIcon { get; }
	/// <summary>
	/// Read from an attribute on T each time it is accessed.
	/// </summary>
	public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(T));

	public Type ActionType => typeof(T);

	/// <summary>
	/// Each call invokes the factory, so every call returns what the factory makes for that
	/// container.
	/// </summary>
	public MicroflowAction Create(ActionActivity container)
	{
		return createAction(container);
	}
#nullable restore
}
