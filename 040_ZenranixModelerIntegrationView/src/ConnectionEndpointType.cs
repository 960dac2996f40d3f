/*
 * Kinds of marker at a connection endpoint, from none to diamond.
 */
namespace Zenranix.Modeler.Integration.View
{
    public enum ConnectionEndpointType
    {
        None,
        Dot,
        Arrow,
        OpenArrow,
        Diamond
    }
}
