/*
 * Holds one page that opens for a specialization of an entity: an entity identifier paired with
 * page settings this object owns. Its container is either an OpenPageClientAction or an older grid
 * edit button, and storage rebuilds it through Construct. Check reports an error when the
 * identifier does not resolve to a strict specialization of the entity it is given, and otherwise
 * checks the page settings. GetPageSettingsConfig answers only for its own settings, while
 * WriteProperties and CollectUsages pass the page and the entity reference on for export and usage
 * lookup.
 */
using System;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars {

    [ModelClass("Forms", "FormForSpecialization", SdkName = "Pages$PageForSpecialization")]
    [UINameAttribute("Page for specialization")]
    public sealed class FormForSpecialization : DocumentObject<IDocumentObject>, IPageSettingsContainer
    {
        private DomainModels.EntityIdentifier entityId;
        private PageSettings pageSettings;

        /// <summary>
        /// Assigns the field directly, so unlike the PageSettings setter it does not set the
        /// settings' Container to this; the chained two-argument constructor first builds new
        /// settings, which this assignment replaces.
        /// </summary>
        public FormForSpecialization(IDocumentObject container, [NotNull] DomainModels.EntityIdentifier entityId, [NotNull] PageSettings pageSettings) : this(container, entityId) {
            this.pageSettings = pageSettings ?? throw new ArgumentNullException("pageSettings");
        }

        /// <summary>
        /// The action the page is opened by; null under the older grid edit button, which holds its pages for
        /// specializations itself.
        /// </summary>
        [UIContainer]
        public OpenPageClientAction TargetAction => Container as OpenPageClientAction;

        [ModelProperty("Entity", RetentionType.SessionOnly, SdkName = "entity")]
        public DomainModels.EntityIdentifier EntityId
        {
            get => entityId;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                entityId = value;
            }

        }

        /// <summary>
        /// Resolved anew on each read, so it follows the current identifier and can be null when
        /// the identifier does not resolve.
        /// </summary>
        public IEntity Entity => entityId.Resolve(this);
        
        [ModelProperty("FormSettings", RetentionType.SessionOnly, SdkName = "pageSettings")]
        public PageSettings PageSettings {
            get => pageSettings;
            set {
                if (value == null)
                    throw new ArgumentNullException("value");

                pageSettings = value;
                // Takes ownership, so the settings point back to this object as their container.
                value.Container = this;
            }

        }

        internal void Check(IProblems problems, IEntity entity)
        {
            var thisEntity = entityId.Resolve(this);
            // Three cases fail: the identifier does not resolve, it resolves to the given entity
            // itself, or it resolves to an entity that is not a specialization of it. For example,
            // a page for the same entity as the one passed in gives CE0499.
            if ((thisEntity == null || thisEntity == entity || !thisEntity.IsSpecializationOf(entity)))
            {
                problems.AddError(ProblemDescriptions.CE0499__ENTITY_NOT_SPECIALIZATION_OF_ENTITY((EntityId).ToString(), (entity.Identifier).ToString())).At(this, $"Page for specialization '{EntityId}'");
            }
            else
            {
                PageSettings.Check(problems);
                return;
            }
            return;
        }

        public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
		{
			// Only this object's own settings get a config, and any other settings throw. Page
			// security is not enforced, the resolved entity becomes the context, and the page must
			// accept an argument.
			if (settings == pageSettings)
				return new PageSettingsConfig(Localizations.I18n("Page for specialization '{0}'", EntityId)) { EnforcePageSecurity = false, ContextEntity = Entity, MustAcceptArgument = true };

			throw new InvalidOperationException();
		}

		/// <summary>
		/// The page of the specialization as the grid edit button's export writes it, in one language.
		/// </summary>
		public void WriteProperties(JsonWriter writer, string languageCode)
		{
			PageSettings.WriteProperties(writer, languageCode);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, EntityId, "Entity");
		}

        [StorageConstructor]
        public static IStorageObject Construct(IStorageObject container)
        {
            // The container is an OpenPageClientAction or an older grid edit button.
            return new FormForSpecialization((IDocumentObject)container);
        }

		/// <summary>
		/// Rejects a null identifier and starts with new page settings owned by this object.
		/// </summary>
		public FormForSpecialization(IDocumentObject container, [NotNull] DomainModels.EntityIdentifier entityId) : base(container)
        {
            if (entityId == null)
                throw new ArgumentNullException("entityId");
            
            this.entityId = entityId;
            pageSettings = new PageSettings(this);
        }
        
        /// <summary>
        /// Construct reaches this one-argument constructor, which chains to the two-argument one so
        /// that a fixed identifier and new page settings are set up.
        /// </summary>
        [UsedImplicitly]
        private FormForSpecialization(IDocumentObject container) : this(container, EntityIdentifier.FromString("dummyModule.dummyEntity"))
        {
        }
    }
}
