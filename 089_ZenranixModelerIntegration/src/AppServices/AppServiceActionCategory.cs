/*
 * Holds a settable name, icon and weight for a microflow action category used for app service
 * actions; Flexible always returns true.
 */
using System.Drawing;
using Zenranix.Modeler.MicroFlows.Actions;

namespace Zenranix.Modeler.Integration.AppServices
{
	public class AppServiceActionCategory : IMicroflowActionCategory
	{
		public string Name { get; set; }

		public Image Icon { get; set; }

		public float Weight { get; set; }

		public bool Flexible
		{
			get { return true; }
		}
	}
}
