/*
 * Describes the Export XML action to the microflow editor: the MEF export lets a composition
 * container discover it as an IMicroflowActionType, and Create builds a new ExportXmlAction inside
 * the given activity.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;

namespace Zenranix.Modeler.Integration.MicroflowActions.ExportXML
{
	[Export(typeof(IMicroflowActionType))]
	class ExportXMLActionType : IMicroflowActionType
	{
		/// <summary>
		/// Loaded once and shared by every instance.
		/// </summary>
		private static readonly Image exportXmlIcon = Modeler.Properties.Resources.XmlMapping;

		#region IMicroflowActionType Members

		public MicroflowAction Create(ActionActivity container)
		{
			return new ExportXmlAction(container);
		}

		public string Name
		{
		    get { return "Export XML"; }
		}

		public Image Icon
		{
		    get { return exportXmlIcon; }
		}

		public string Category
		{
			get { return "Integration activities"; }
		}

		public bool AllowedInRules
		{
			get { return false; }
		}
		#endregion
	}
}
