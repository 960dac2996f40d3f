/*
 * Contract for writing one nanoflow as text to a TextWriter that the caller supplies.
 */
using Zenranix.Modeler.Microflows;
using System.IO;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    public interface INativeNanoflowWriter
    {
        void Write(Nanoflow nanoflow, TextWriter writer);
    }
}
