/*
 * Mutable record of one model change: status, unit id, type, name and module. The constructor sets
 * every string to empty and the id to Guid.Empty, so none start out null.
 */
using System;

namespace Zenranix.Modeler.VersionControl
{
	public class ModelChange
	{
		public ModelChange()
		{
			Status = "";
			UnitID = Guid.Empty;
			UnitType = "";
			UnitName = "";
			Module = "";
		}

		public string Status { get; set; }

		public Guid UnitID { get; set; }

		public string UnitType { get; set; }

		public string UnitName { get; set; }

		public string Module { get; set; }
	}
}
