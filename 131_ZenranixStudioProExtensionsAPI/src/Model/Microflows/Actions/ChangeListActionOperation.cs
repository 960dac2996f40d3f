/*
 * Operations for changing a list: Set, Add and Remove, plus Clear.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;

public enum ChangeListActionOperation
{
    Set,
    Add,
    Remove,
    Clear,
}
