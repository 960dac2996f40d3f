/*
 * States of a server task as reported in a status envelope.
 */
namespace Zenranix.Modeler.Collaboration
{
    public enum TaskStatus
    {
        Running,
        Finished,
        Failed
    }
}
