/*
 * Builds the data set access tab of the module security form and keeps every data set's access
 * list in step with module role changes. The data sets are re-read from the module container on
 * each call, so the tab always works on the current set. The constructor runs UpdateModel once and
 * keeps its result so Shown can ask the user to confirm that update. Adding or deleting a role
 * re-runs UpdateModel, while renaming and duplicating edit the role entries directly. Each change
 * is wrapped in UndoManager.Do per DataSetAccess, so it can be undone.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	public class DataSetAccessFormPart : IModuleSecurityFormTabPage
	{
		private readonly ModuleSecurity document;

		private readonly bool modelWasUpdated;

		public DataSetAccessFormPart(ModuleSecurity document)
		{
			this.document = document;
			// Stored rather than recomputed, because Shown runs later and needs to know whether
			// this first update changed anything.
			this.modelWasUpdated = this.UpdateModel();
		}

		private IEnumerable<DataSetAccess> GetDataSetAccesss()
		{
			return from d in this.document.Container.GetDocuments<DataSet>(false)
			select d.DataSetAccess;
		}

		public void Shown()
		{
			if (this.modelWasUpdated)
			{
				Dialogs.Info("Data set access has been updated for changes in the model. Confirm this dialog to store the results of the update.");
			}
		}

		public void CollectControls(TabPageSpec tabPage, bool editable)
		{
			// Role names are part of the grid's configuration id, so a different set of roles
			// gives a different id.
			string configurationId = "Data Set Access Grid" + EnumerableUtil.CommaSeparated(from r in this.document.ModuleRoles
			select r.Name);
			tabPage.AddLabel("Note: Changes you make here modify the corresponding data sets.", 0, false);
			// The grid's own value is always false; edits reach the data sets through the
			// collection controller.
			tabPage.AddFormControl<bool>(configurationId, new DataSetAccessCollectionEditController(false, this.document, this.GetDataSetAccesss(), 400)).Get(() => false).ShowLabel(false).Resizable(true).Editable(editable);
		}

		public void AddModuleRole(ModuleRole newModuleRole)
		{
			// The result is discarded here, so no confirmation dialog follows a role change.
			this.UpdateModel();
		}

		public void DeleteModuleRole(ModuleRole moduleRole)
		{
			this.UpdateModel();
		}

		private bool UpdateModel()
		{
			// The delegate ORs into this flag, so a single changed DataSetAccess among many makes
			// the result true.
			bool updated = false;
			using (IEnumerator<DataSetAccess> enumerator = this.GetDataSetAccesss().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DataSetAccess dsa = enumerator.Current;
					UndoManager.Do(dsa, "update model", delegate
					{
						updated |= dsa.UpdateModel();
					});
				}
			}
			return updated;
		}

		public void RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
		{
			foreach (DataSetAccess d in this.GetDataSetAccesss())
			{
				using (IEnumerator<DataSetModuleRoleAccess> enumerator2 = d.ModuleRoleAccessList.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						DataSetModuleRoleAccess dsmra = enumerator2.Current;
						// Each role entry gets its own undo step, and only entries whose id equals
						// oldId are changed.
						UndoManager.Do(d, "rename module role", delegate
						{
							if (dsmra.ModuleRoleId.Equals(oldId))
							{
								dsmra.ModuleRoleId = newId;
							}
						});
					}
				}
			}
		}

		public void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole)
		{
			using (IEnumerator<DataSetAccess> enumerator = this.GetDataSetAccesss().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DataSetAccess dataSetAccess = enumerator.Current;
					UndoManager.Do(dataSetAccess, "duplicate module role", delegate
					{
						// The copy is made with this DataSetAccess as its owner, then given the
						// new role's identifier before being added.
						DataSetModuleRoleAccess duplicate = dataSetAccess.FindModuleRoleAccess(original).MakeCopy(dataSetAccess);
						duplicate.ModuleRoleId = newModuleRole.Identifier;
						dataSetAccess.ModuleRoleAccessList.Add(duplicate);
					});
				}
			}
		}
	}
}
