/*
 * Parsed feed workspace: its atom title and its collection list.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DataBroker
{
	public class Workspace
	{
		public string Title { get; set; }

		public List<Collection> Collections { get; set; }
	}
}
