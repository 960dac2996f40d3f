using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
	/// <summary>
	/// One changed model unit shown in version control views; strings default to empty, never null.
	/// </summary>
	public class ModelChange
	{
		public ModelChange()
		{
			Status = "";
			UnitID = System.Guid.Empty;
			UnitType = "";
			UnitName = "";
			Module = "";
		}

	    public string Status { get; set; }
		public System.Guid UnitID { get; set; }
		public string UnitType { get; set; }
		public string UnitName { get; set; }
		public string Module { get; set; }

		public System.Drawing.Image GetStatusIcon()
		{
            // Status must hold the name of a ProjectStatusKind member for parsing to succeed.
            return RevUtil.GetIcon(EnumUtil.Parse<Status.ProjectStatusKind>(Status));
		}

		public string GetUnitDescription()
		{
		    string typeDescription;
            // for *some* document types there is a name in the type cache, e.g. UnitType:
            // Microflows$Microflow, type description: 'Microflow'

            if (TypeCache.HasType(UnitType))
	        {
				// For document type use the description from atitibutes.
                typeDescription = Description.Type(TypeCache.GetCachedType(UnitType).Type);
			}
	        else
	        {
                // Note: 'Microflows$Microflow' becomes 'Microflow'
                var typeParts = UnitType.Split('$');
                // Falls back to the whole UnitType when it does not split into exactly two parts,
                // e.g. "A$B$C".
                typeDescription = StringUtil.DeCamelCase(typeParts.Length == 2
                    ? typeParts[1]
                    : UnitType, false);
	        }
	        // Adds the quoted name only when present, giving e.g. "Microflow 'Foo'".
	        var namePart = string.IsNullOrEmpty(UnitName) ? "" : (" '" + UnitName + "'");
			return typeDescription + namePart;
		}
	}
}
