/*
 * Registers the Import XML activity with the microflow toolbox through a MEF export. It supplies
 * the activity's display name, icon and category, and a factory that builds a fresh
 * ImportXmlAction inside the given activity container.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	[Export(typeof(IMicroflowActionType))]
	class ImportXMLActionType : IMicroflowActionType
	{
		public MicroflowAction Create(ActionActivity container) {
			return new ImportXmlAction(container);
		}
		
		public string Name {
			get {
				return "Import XML";
			}
		}
		
		public Image Icon {
			get {
				return importXmlIcon;
			}
		}

		public string Category {
			get {
				return "Integration activities";
			}
		}

		public bool AllowedInRules {
			get {
				return false;
			}
		}
		
		/// <summary>
		/// Static, so the icon resource is read once per type and the same image is returned to
		/// every caller of Icon.
		/// </summary>
		static readonly Image importXmlIcon = Resources.XmlMapping;
	}
}
