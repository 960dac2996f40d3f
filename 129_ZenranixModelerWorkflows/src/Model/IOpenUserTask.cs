/*
 * Two settable flags: assign the user task when it is opened, and open it when it is assigned.
 */
namespace Zenranix.Modeler.Workflows.Model
{
    public interface IOpenUserTask
    {
        bool AssignOnOpen { get; set; }
        bool OpenWhenAssigned { get; set; }
    }
}
