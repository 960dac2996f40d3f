/*
 * Exported through MEF as an IMicroflowActionType that describes the Import XML activity. Create
 * builds an ImportXmlAction inside the given activity.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.Integration
{
	[Export(typeof(IMicroflowActionType))]
	class ImportXMLActionType : IMicroflowActionType
	{
		/// <summary>
		/// The icon is loaded once and shared by every instance.
		/// </summary>
		static readonly Image importXmlIcon = Resources.XmlMapping;

		public MicroflowAction Create(ActionActivity container)
		{
			return new ImportXmlAction(container);
		}

		public string Name
		{
			get { return "Import XML"; }
		}

		public Image Icon
		{
			get { return importXmlIcon; }
		}

		public string Category { get { return "Integration activities"; } }

		/// <summary>
		/// The activity is offered in microflows only and never in rules.
		/// </summary>
		public bool AllowedInRules
		{
			get { return false; }
		}

		public bool AllowedInMicroflows
		{
			get { return true; }
		}
	}
}
