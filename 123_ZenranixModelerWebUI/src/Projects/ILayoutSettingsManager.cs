using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Projects
{
}
