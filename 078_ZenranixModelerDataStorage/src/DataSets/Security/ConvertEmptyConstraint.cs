/*
 * One-time project conversion that visits every data set role access and gives each matching
 * parameter access an emptiness constraint entry. Before adding anything, it rewrites the texts of
 * the existing constraint entries.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	public class ConvertEmptyConstraint : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertEmptyConstraint"; }
		}

		public override void Convert(IProject project)
		{
			var allDataSetAccesses = project.GetAllStorageObjects<DataSetModuleRoleAccess>();
			foreach (var access in allDataSetAccesses)
			{
				// Parameters come from the object two containers above the access, and only those
				// with a matching parameter access are changed.
				foreach (var parameter in access.Container.Container.Parameters)
				{
					var parameterAccess = access.FindParameterAccess(parameter.Name);
					if (parameterAccess != null)
					{
						// This runs before the new entry is appended, so the index pairing inside
						// covers only the entries that already existed.
						FixLegacyConstraintTexts(parameterAccess, (DataSetParameter)parameter);

						DataType type = parameter.Type;
						if (type.IsObject)
						{
							// The new "(not empty)" entry starts enabled if any existing
							// constraint on the parameter is enabled, and disabled otherwise.
							var notEmptyEnabled = parameterAccess.ConstraintAccessList.Any(c => c.Enabled);
							var notEmptyConstraint = new DataSetConstraintAccess(parameterAccess, "(not empty)", notEmptyEnabled);
							// The ID is derived from the parameter access ID and a fixed label, so
							// each entry kind has its own ID.
							notEmptyConstraint.ID = GuidUtil.Create(parameterAccess.ID, "notEmptyConstraint");
							parameterAccess.ConstraintAccessList.Add(notEmptyConstraint);
						}
						else if (!parameter.Type.IsBoolean)
						{
							var nullValueConstraint = new DataSetConstraintAccess(parameterAccess, "(empty)", false);
							nullValueConstraint.ID = GuidUtil.Create(parameterAccess.ID, "nullValueConstraint");
							parameterAccess.ConstraintAccessList.Add(nullValueConstraint);
						}
					}
				}
			}
		}

		private static void FixLegacyConstraintTexts(DataSetParameterAccess parameterAccess, DataSetParameter parameter)
		{
			// Pairs constraints and access entries by index up to the shorter list. For example,
			// with 3 constraints and 2 entries, only the first 2 entries are rewritten.
			for (int i = 0; i < parameter.Constraints.Count && i < parameterAccess.ConstraintAccessList.Count; i++)
			{
				var constraint = parameter.Constraints[i];
				var constraintAccess = parameterAccess.ConstraintAccessList[i];
				constraintAccess.ConstraintText = constraint.ToString();
			}

			// Lowercases the exact texts "True" and "False" across every constraint entry under
			// this parameter access.
			foreach (var constraint2 in parameterAccess.GetAllStorageObjects<DataSetConstraintAccess>())
			{
				if (constraint2.ConstraintText == "True")
					constraint2.ConstraintText = "true";

				if (constraint2.ConstraintText == "False")
					constraint2.ConstraintText = "false";
			}
		}
	}
}
