using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.WebUI.Util;
using Newtonsoft.Json;
using Zenranix.Modeler.Utility.DIContainer;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    /// <summary>
    /// Represents the association data source - users can choose an association accessible from the context entity.
    /// </summary>
    [UINameAttribute("Association")]
    [ModelClassAttribute("Forms", "AssociationSource", SdkName = "Pages$AssociationSource")]
    public sealed class AssociationSource : EntityPathSource, IGridSource
    {
        /// <summary>
        /// Represents the runtime operation registry.
        /// </summary>
        private static readonly IRuntimeOperationRegistry runtimeOperationRegistry = DIContainer.ServiceLocator.ObsoleteResolve<IRuntimeOperationRegistry>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.AssociationSource" /> class.
        /// </summary>
        public AssociationSource(IDataSourceContainer container, EntityPath entityPath) : this(container, entityPath?.ToRef())
        {
        }

        /// <summary>
        /// Gets a value indicating whether the data source supports variable bindings.
        /// </summary>
        /// <value><c>true</c> if the data source supports variable bindings, <c>false</c> otherwise.</value>
        public override bool SupportsSourceVariables
        {
            get { return true; }
        }

        public IEnumerable<ItemType> GetAllowedButtonTypes()
        {
            return AvailableButtonTypes.GetAllowedButtonTypesFor<AssociationSource>();
        }

        protected override LocalizableString GetDescriptionDetails()
        {
            // A path with no steps, or no path at all, adds nothing to the description. Otherwise
            // only the first step's association is named.
            if (EntityPath != null && EntityPath.HasSteps)
            {
                return Localizations.I18n(", over association '{0}'", EntityPath.Steps[0].AssociationId.Name);
            }
            return LocalizableString.Empty;
        }

        public override void WriteProperties(IExportContext context, JsonWriter writer)
        {
            // The "type" property goes first so the runtime can tell this is an entity-path source
            // before reading the properties the base class writes.
            JsonWriterUtil.WriteProperty(writer, "type", "entityPath");
            base.WriteProperties(context, writer);
            // Each export registers this source as a runtime operation, and the id it returns is
            // written out with the other properties.
            JsonWriterUtil.WriteProperty(writer, "operationId", runtimeOperationRegistry.Register(this, context));
        }

        public override IEntityPathConfig GetEntityPathConfig()
        {
            return new Config();
        }

        protected override bool CheckStepsForSources
        {
            get
            {
                // Returning false means the base class does not check the path steps for sources.
                return false;
            }
        }

        /// <summary>
        /// A null entity ref is passed through to the base class, so the instance starts out with
        /// no entity path.
        /// </summary>
        private AssociationSource(IDataSourceContainer container, EntityRef entityRef) : base(container, entityRef)
        {
        }

        /// <summary>
        /// This one-argument constructor is the signature that DataSource.FromType looks up by
        /// reflection, so it must be kept.
        /// </summary>
        [UsedImplicitly]
        private AssociationSource(IDataSourceContainer container) : this(container, (EntityRef)null)
        {
        }

        public override string GetHelpPageName()
        {
            return "data-sources";
        }

        /// <summary>
        /// Configuration for entity paths that are used in association data sources.
        /// </summary>
        private class Config : RequiresStepsConfig
        {
            /// <summary>
            /// Determines whether the specified association is valid relative to the specified path.
            /// </summary>
            public override Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                // Only a single association step is allowed, so the path must still be at its root
                // when the association is picked.
                if (path.HasSteps)
                {
                    return Result.Failure("Following multiple associations is not allowed for this data source.");
                }

                var entity = path.EndPointId.Resolve(context);
                // The list check is made from the end-point entity, because the same association
                // can be a list from one side and a single object from the other.
                var isListAssociation = association.GetDataType(entity).IsList;
                // A grid needs a list, so an association that yields one object fails here.
                return Result.Conditional(
                        isListAssociation,
                        "A grid association path must result in a list.");
            }
        }
    }
}
