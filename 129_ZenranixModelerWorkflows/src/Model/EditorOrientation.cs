/*
 * Two editor orientation values for the layout choice: portrait or landscape.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Model
{
    public enum EditorOrientation
    {
        Portrait,
        Landscape
    }
}
