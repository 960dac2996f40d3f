/*
 * Declares two model classes tagged with ModelClass names under "ExportMappings". The first is an
 * object held by an IObjectMappingElement. It carries an entity, an association, a microflow call
 * for obtaining objects and a not-found setting as model properties. The second is a choice
 * mapping element that adds only a constructor to ExportObjectMappingElement.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using UINameAttribute = Zenranix.Modeler.Utility.UINameAttribute;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ExportMappings", "EntitySource")]
	public class OldExportEntitySource : DocumentObject<IObjectMappingElement>
	{
		/// <summary>
		/// UsedImplicitly marks this constructor as reached without a visible call site, so keep
		/// its signature unchanged.
		/// </summary>
		[UsedImplicitly]
		public OldExportEntitySource(IObjectMappingElement container) : base(container)
		{
		}

		/// <summary>
		/// Each ModelProperty key differs from the C# property name it decorates.
		/// </summary>
		[ModelProperty("Entity", RetentionType.AlwaysDefault)]
		public EntityIdentifier OldEntityId { get; set; }

		[ModelProperty("Association", RetentionType.AlwaysDefault)]
		public AssociationIdentifier OldAssociationId { get; set; }

		[ModelProperty("ObtainObjectsMicroflowCall", RetentionType.AlwaysDefault)]
		public IMappingMicroflowCall OldObtainObjectsMappingMicroflowCall { get; set; }

		[ModelProperty("IfObjectNotFound", RetentionType.AlwaysDefault)]
		public OldIfObjectNotFound OldIfObjectNotFound { get; set; }
	}

	[UINameAttribute("Choice element")]
	[ModelClass("ExportMappings", "ChoiceMappingElement")]
	internal class OldExportChoiceMappingElement : ExportObjectMappingElement
	{
		/// <summary>
		/// Protected and only forwards the container, relying on UsedImplicitly for construction.
		/// </summary>
		[UsedImplicitly]
		protected OldExportChoiceMappingElement(IMappingElementContainer container)
			: base(container)
		{
		}
	}
}
