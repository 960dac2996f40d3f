namespace Zenranix.Modeler.Microflows.Actions;

/// <summary>
/// Use this provider with the Microflow <see cref="ExtensionPoints.ActionProvider"/> to create your own
/// types of actions, and provide them as a property of an action in the Microflow.
///
/// To do this, add a <see cref="MicroflowActionType{T}"/> for each type of action.
///
/// Please note that the usage of this class is not mandatory:
/// you may also implement the provider from scratch by implementing the <see cref="IMicroflowActionProvider"/> interface.
/// </summary>
public abstract class MicroflowActionProvider : MicroflowActionProviderBase
{
}
