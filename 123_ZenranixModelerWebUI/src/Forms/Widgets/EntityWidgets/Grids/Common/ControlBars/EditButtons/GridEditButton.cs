/*
 * Defines the grid control-bar button that edits the selected row through the grid function
 * "EditSelection". It owns one default PageSettings plus an undo-aware list of per-specialization
 * pages, both stored in the model and, unless only public data is wanted, written to SDK JSON. At
 * export, the params object maps each specialization of the grid's entity, and the entity itself,
 * to a page binding. Allowed roles come from the default page's allowed roles. List changes and
 * the binding dialog all go through UndoManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons {
	[ModelClass("Forms", "GridEditButton"), UINameAttribute("Edit button")]
	public sealed class GridEditButton : GridControlBarButton, IPageSettingsContainer {
		/// <summary>
		/// The private constructor always creates the default PageSettings and an empty list; the
		/// public constructor chains here before optionally setting captions.
		/// </summary>
		private GridEditButton(IControlBar container)
			: base(container) {
			pageSettings = new PageSettings(this, null);
			pagesForSpecializations = new UndoAwareList<FormForSpecialization>(this);
		}

		private PageSettings pageSettings;

		[ModelProperty("FormSettings", RetentionType.Model)]
		public PageSettings PageSettings {
			get { return pageSettings; }
			// Null is rejected, and the new settings are re-parented to this button so their
			// Container points back here.
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				pageSettings = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// Readonly reference; its contents change only through AddFormForSpecialization and
		/// RemoveFormForSpecialization, each wrapped in an undo step.
		/// </summary>
		private readonly UndoAwareList<FormForSpecialization> pagesForSpecializations;

		/// <summary>
		/// Private and mutable for storage under the name "FormsForSpecializations"; other code
		/// reads the read-only PagesForSpecializations.
		/// </summary>
		[ModelProperty("FormsForSpecializations", RetentionType.Model)]
		private IList<FormForSpecialization> PagesForSpecializationsStorage {
			get { return pagesForSpecializations; }
		}

		#region IHelpPageNameProvider Members

		public override string GetHelpPageName() {
			return "edit-button";
		}

		#endregion

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic) {
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
			// Public-only output stops after the base properties; the full output adds the default
			// page settings and an array of specialization entries in list order.
			if (onlyPublic) {
				return;
			}
			writer.WritePropertyName("pageSettings");
			PageSettings.WriteSdkObject(typeCache, writer, onlyPublic);
			writer.WritePropertyName("pagesForSpecializations");
			writer.WriteStartArray();
			foreach (var pageForSpecialization in PagesForSpecializationsStorage) {
				pageForSpecialization.WriteSdkObject(typeCache, writer, onlyPublic);
			}
			writer.WriteEndArray();
		}
		protected override string GetSdkTypeName() { return "Pages$GridEditButton"; }

		public GridEditButton(GridControlBar container, bool init)
			: this(container) {
			if (init) {
				UndoManager.JustDo(this, () => {
					InitCaption("Edit", "Bewerken");
				});
			}
		}

		public ReadOnlyList<FormForSpecialization> PagesForSpecializations {
			get { return pagesForSpecializations.ReadOnly(); }
		}

		/// <summary>
		/// Count 0 gives an empty string, 1 gives "(1 specialization)", 3 gives "(3
		/// specializations)".
		/// </summary>
		public string FormsForSpecializationsString {
			get { return pagesForSpecializations.Count > 0 ? String.Format("({0} specialization{1})", pagesForSpecializations.Count, pagesForSpecializations.Count == 1 ? "" : "s") : ""; }
		}

		public void AddFormForSpecialization(FormForSpecialization formForSpecialization) {
			UndoManager.Do(this, "add page for specialization", () => { pagesForSpecializations.Add(formForSpecialization); });
		}

		public void RemoveFormForSpecialization(FormForSpecialization formForSpecialization) {
			UndoManager.Do(this, "remove page for specialization", () => { pagesForSpecializations.Remove(formForSpecialization); });
		}

		public override bool HasRolesRestrictions {
			get {
				return true;
			}
		}

		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles() {
			return GetProject().ComputeAllowedUserRoles(PageSettings.Page.AllowedRoleIds);
		}

		public override string GetNamePrefix() {
			return "editButton";
		}

		/// <summary>
		/// When the grid has no entity id, or the id does not resolve, the page settings and
		/// specialization entries are not checked. Otherwise one error is added per entity id that
		/// Duplicates yields, and each entry is checked against the grid's entity.
		/// </summary>
		public override void Check(IProblems problems) {
			base.Check(problems);
			var entity = (Container.Container.EntityId != null ? (Container.Container.EntityId).Resolve<IEntity>(this) : null);
			if (entity != null) {
				PageSettings.Check(problems);
				foreach (EntityIdentifier entityId in pagesForSpecializations.Duplicates(f => f.EntityId)) {
					problems.LegacyAddError("Duplicate page for specialization '{0}'.", entityId).At(this);
				}
				foreach (FormForSpecialization pageIdForSpecialization in pagesForSpecializations) {
					pageIdForSpecialization.Check(problems, entity);
				}
			}
		}

		protected override bool ButtonOperatesOnSelection() {
			return true;
		}

		/// <summary>
		/// Shows an error dialog and returns when the grid has no entity or it cannot be resolved.
		/// Otherwise the modal dialog runs inside an undo transaction, and the lambda reports
		/// whether it closed with OK.
		/// </summary>
		internal void EditFormBindings() {
			var entityId = Container.Container.EntityId;
			if (entityId == null) {
				Dialogs.Error("Data grid is not yet connected to an entity.");
				return;
			}
			var gridObject = entityId.Resolve<IEntity>(this);
			if (gridObject == null) {
				Dialogs.Error("Data grid is connected to an unknown entity.");
				return;
			}
			UndoManager.TransactionDo(this, "edit pages for specializations", () => {
				using (var form = new FormsForSpecializationsForm(gridObject, this)) {
					return form.ShowDialog() == DialogResult.OK;
				}
			});
		}

		/// <summary>
		/// Only this button's own default settings have a config; any other PageSettings instance
		/// throws. Choosing a page also passes it to GridNewButton.SetTargetPageForButtonsIn for
		/// this control bar.
		/// </summary>
		public PageSettingsConfig GetPageSettingsConfig(PageSettings settings) {
			if (settings == pageSettings) {
				return new PageSettingsConfig("Page") {
					ContextEntity = Container.Container.Entity,
					MustAcceptArgument = true,
					OnPageSet = p => GridNewButton.SetTargetPageForButtonsIn(p, Container)
				};
			}
			throw new InvalidOperationException();
		}

		protected override string GridFunction {
			get { return "EditSelection"; }
		}

		/// <summary>
		/// For each entity, the binding used is the first one found while walking
		/// GeneralizationsIncludingSelf in the order that method yields. E.g. a grid on Animal with
		/// an entry for Dog: Dog uses its entry, while Cat, which has none, falls back to Animal's
		/// default page.
		/// </summary>
		protected override void WriteActionElements(JsonWriter writer, IExportContext context) {
			writer.WriteStartObjectProperty("params");
			var formBindings = GetAllFormsForSpecializations(Container.Container.Entity);
			foreach (var entity in Container.Container.GetEntity().SpecializationsIncludingSelf()) {
				var formBinding = entity.GeneralizationsIncludingSelf().Select(e => formBindings.GetOrDefault(e)).FirstOrDefault(binding => binding != null);
				// Each property is keyed by the entity identifier string, under the "params"
				// object.
				writer.WriteStartObjectProperty(entity.Identifier.ToString());
				formBinding.WriteProperties(writer, context.LanguageCode);
				writer.WriteEndObject();
			}
			writer.WriteEndObject();
		}

		/// <summary>
		/// The grid entity is mapped to a FormForSpecialization wrapping the default pageSettings.
		/// Dictionary.Add throws if two entries share an entity, or if an entry targets the grid
		/// entity itself.
		/// </summary>
		private Dictionary<IEntity, FormForSpecialization> GetAllFormsForSpecializations(IEntity entity) {
			var result = new Dictionary<IEntity, FormForSpecialization>();
			result.Add(entity, new FormForSpecialization(this, entity.Identifier, pageSettings));
			foreach (var pageIdForSpecialization in pagesForSpecializations) {
				result.Add(pageIdForSpecialization.Entity, pageIdForSpecialization);
			}
			return result;
		}
	}
}
