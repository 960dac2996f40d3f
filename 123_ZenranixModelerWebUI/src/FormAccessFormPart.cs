/*
 * Supplies the page-access tab of module security, extending the usage-aware access form with a
 * fixed-width Type column and keeping the module-role lists of conditional visibility settings in
 * step with role changes. Each rename, duplication or deletion walks every conditional visibility
 * setting stored in any form of the module's container. Rename and duplicate call the base first
 * and then update those settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI
{
	internal class FormAccessFormPart : AccessFormPartWithUsage
	{
		public FormAccessFormPart(ModuleSecurity document, IEnumerable<ISecuredDocument> documents) : base(document, documents, "Page", true)
		{
		}

		public override void RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
		{
			base.RenameModuleRole(oldId, newId);
			foreach (ConditionalVisibilitySettings conditionalVisibilitySettings in GetConditionSettings())
			{
				// Maps each stored identifier, putting newId in place of oldId and keeping every
				// other identifier as it is.
				conditionalVisibilitySettings.ModuleRoleIds.DestructiveSelect(delegate (ModuleRoleIdentifier id)
				{
					if (!id.Equals(oldId))
					{
						return id;
					}
					return newId;
				});
			}
		}

		protected override void InitAccessGrid(Controls.Grids.IEtoGridConfig<AccessRow> config)
		{
			base.InitAccessGrid(config);
			config.AddTextColumn("Type", 100, (AccessRow r) => r.Document.Type()).FixedWidth(true);
		}

		public override void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole)
		{
			base.DuplicateModuleRole(original, newModuleRole);
			foreach (ConditionalVisibilitySettings conditionalVisibilitySettings in GetConditionSettings())
			{
				// Only settings that already list the original role gain the copy, so the
				// duplicate sees exactly the same conditional elements.
				if (conditionalVisibilitySettings.ModuleRoleIds.Contains(original.Identifier))
				{
					conditionalVisibilitySettings.ModuleRoleIds.Add(newModuleRole.Identifier);
				}
			}
		}

		public override void DeleteModuleRole(ModuleRole role)
		{
			// Strips the deleted role from every setting's role list; settings that never held it
			// are unchanged.
			foreach (ConditionalVisibilitySettings conditionalVisibilitySettings in GetConditionSettings())
			{
				conditionalVisibilitySettings.ModuleRoleIds.Remove(role.Identifier);
			}
		}

		private IEnumerable<ConditionalVisibilitySettings> GetConditionSettings()
		{
			// The query is lazy, so each foreach above re-reads the container's forms and their
			// stored settings.
			return from form in document.Container.GetDocuments<FormBase>(false)
				   from setting in form.GetAllStorageObjects<ConditionalVisibilitySettings>()
				   select setting;
		}
	}
}
