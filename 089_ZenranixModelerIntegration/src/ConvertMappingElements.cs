using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
}
