/*
 * The kind of change an IMemberChange applies to its member: set it, add to it, or remove from it.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;

public enum ChangeActionItemType
{
    Set,
    Add,
    Remove
}
