/*
 * Abstract base for stored entity references, reached either directly or through steps. Subclasses
 * supply the destination entity and a path conversion. The shared description calls ToPath, so any
 * subclass's ToPath must succeed whenever a description at Instance level or above is requested.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
	[ModelClass("DomainModels", "EntityRef", SdkName = "DomainModels$EntityRef")]
	public abstract class EntityRef : DocumentObject<IDocumentObject>, IDescribable
	{
		public abstract EntityIdentifier DestinationEntityId { get; }
		public abstract EntityPath ToPath();

		LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
		{
			LocalizableString baseDescription = LocalizableDescription.Type(GetType());
			// Levels below Instance show only the type name. Instance and above append the path
			// description in brackets.
			if (descriptionType < DescriptionType.Instance)
			{
				return baseDescription;
			}
			return baseDescription.Concat(" [" + ToPath().GetDescription() + "]");
		}

		protected EntityRef(IDocumentObject container)
			: base(container)
		{
		} 
	}
}
