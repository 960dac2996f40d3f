using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    /// <summary>
    /// An interface for widgets that can have a microflow.
    /// </summary>
    public interface IHasMicroflow
    {
        /// <summary>
        /// Microflow linked to the widget.
        /// </summary>
        MicroflowIdentifier MicroflowId { get; set; }

        /// <summary>
        /// Links the widget to the given microflow; the result reports whether that succeeded.
        /// </summary>
        bool InitMicroflow(Microflow microflow);
    }
}
