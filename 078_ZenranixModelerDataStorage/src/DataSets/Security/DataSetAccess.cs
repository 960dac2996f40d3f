/*
 * Keeps one access entry per module role of the owning module for a data set. UpdateModel rebuilds
 * the list in module-role order: it reuses existing entries found by role identifier, creates
 * entries for new roles, and drops entries for roles that no longer exist. Each kept entry is
 * updated before the list itself is replaced.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	[ModelClass("DataSets", "DataSetAccess", SdkName = "DataSets$DataSetAccess")]
	public sealed class DataSetAccess : DocumentObject<DataSet>
	{
		private readonly UndoAwareList<DataSetModuleRoleAccess> moduleRoleAccessList;

		/// <summary>
		/// Linear search by role identifier; returns the first match, or null when the role has no
		/// entry yet.
		/// </summary>
		public DataSetModuleRoleAccess FindModuleRoleAccess(ModuleRole role)
		{
			foreach (var moduleRoleAcccess in moduleRoleAccessList)
			{
				if (moduleRoleAcccess.ModuleRoleId.Equals(role.Identifier))
				{
					return moduleRoleAcccess;
				}
			}

			return null;
		}

		public bool UpdateModel()
		{
			var modelChanged = false;

			// Update list of DataSetModuleRoleAccess for each ModuleRole
			// from Module.ModuleSecurity
			var newModuleRoleAccessList = new List<DataSetModuleRoleAccess>();

			foreach (var moduleRole in base.GetModule().ModuleSecurity.ModuleRoles)
			{
				var moduleRoleAccess = FindModuleRoleAccess(moduleRole);

				if (moduleRoleAccess == null)
				{
					moduleRoleAccess = new DataSetModuleRoleAccess(this, moduleRole.Identifier);
				}

				// do not include duplicate module roles
				if (!newModuleRoleAccessList.Contains(moduleRoleAccess))
				{
					// first update this object
					modelChanged |= moduleRoleAccess.UpdateModel();

					newModuleRoleAccessList.Add(moduleRoleAccess);
				}
			}


			// The stored list is replaced only when the identifier sequence differs, so an
			// unchanged list is not touched. Because the comparison is order-sensitive, a pure
			// reordering also counts as a change.
			var moduleRolesChanged = !newModuleRoleAccessList.Select(dsmra => dsmra.ModuleRoleId)
													   .SequenceEqual(moduleRoleAccessList.Select(dsmra => dsmra.ModuleRoleId));

			// then its children
			if (moduleRolesChanged)
			{
				moduleRoleAccessList.Clear();
				moduleRoleAccessList.AddRange(newModuleRoleAccessList);
			}

			// True when any entry reported its own change or when the list of roles changed.
			return modelChanged || moduleRolesChanged;
		}

		public DataSetAccess(DataSet container) : base(container)
		{
			moduleRoleAccessList = new UndoAwareList<DataSetModuleRoleAccess>(this);
		}

		[ModelProperty("ModuleRoleAccessList", RetentionType = RetentionType.Model, SdkName = "moduleRoleAccessList")]
		public IList<DataSetModuleRoleAccess> ModuleRoleAccessList
		{
			get { return moduleRoleAccessList; }
		}
	}
}
