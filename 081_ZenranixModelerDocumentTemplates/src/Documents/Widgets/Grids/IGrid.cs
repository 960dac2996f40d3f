/*
 * Grid widget contract that adds to IEntityPathContainerView a method that initializes it from a
 * microflow and returns a bool.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    /// <summary>
    /// Grid widget.
    /// </summary>
    public interface IGrid : IEntityPathContainerView
    {
        bool InitMicroflow(Microflow mf);
    }
}
