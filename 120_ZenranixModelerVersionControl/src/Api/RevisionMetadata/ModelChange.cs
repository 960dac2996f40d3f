/*
 * Describes one changed model unit. The constructor sets every string to empty and the id to
 * Guid.Empty, so no property starts null.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Api.RevisionMetadata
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
