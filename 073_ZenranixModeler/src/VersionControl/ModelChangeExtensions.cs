/*
 * Display helpers for a ModelChange: an icon chosen from its status text, and a readable label
 * built from its unit type and name.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl
{
	public static class ModelChangeExtensions
	{
		public static System.Drawing.Image GetStatusIcon(this ModelChange modelChange)
		{
            // Status is held as a string and parsed into ProjectStatusKind before the icon lookup.
            return RevUtil.GetIcon(Zenranix.Modeler.Utility.EnumUtil.Parse<ProjectStatusKind>(modelChange.Status));
		}

		public static string GetUnitDescription(this ModelChange modelChange)
		{
			string typeDescription, name;
			if (Database.TypeCache.HasType(modelChange.UnitType))
			{
				typeDescription = Utility.Description.Type(Database.TypeCache.GetCachedType(modelChange.UnitType).Type);
			}
			else
			{
				// Unknown types fall back to the raw type name: "Module$SomeUnit" splits into two
				// parts and keeps "SomeUnit", while any other part count keeps the whole string
				// before DeCamelCase.
				var splitUnitType = modelChange.UnitType.Split('$');
				typeDescription = (splitUnitType.Length == 2 ? splitUnitType[1] : modelChange.UnitType).DeCamelCase();
			}
			// A null or empty name adds nothing; otherwise a space and the name in single quotes
			// are appended.
			name = String.IsNullOrEmpty(modelChange.UnitName) ? "" : " '" + modelChange.UnitName + "'";
			return typeDescription + name;
		}
	}
}
