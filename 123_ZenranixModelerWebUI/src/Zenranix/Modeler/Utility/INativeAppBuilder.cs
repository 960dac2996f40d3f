/*
 * Contract for starting a builder, with flags for whether it is supported and hidden.
 */
namespace Zenranix.Modeler.Utility
{
    public interface INativeAppBuilder
    {
        void Start();
        
        bool IsSupported { get; }
        
        bool IsHidden { get; }
    }
}
