/*
 * Parsed service feed: the root's xml:base value and its workspace.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
	public class ServiceFeed
	{
		public string Base { get; set; }
		public Workspace Workspace { get; set; }
	}
}
