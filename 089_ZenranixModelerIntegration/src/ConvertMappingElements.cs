using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Utils.XmlBase;
using Zenranix.Modeler.Common.XmlEntityTypes.XmlSchemas.XPath;

namespace Zenranix.Modeler.Integration
{
}
