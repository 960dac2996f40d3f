/*
 * Abstract base for object-valued Java action types, shown as "Object"; it adds no members to
 * MxType.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	[ModelClass("JavaActions", "EntityType")]
	[UIName("Object")]
	public abstract class EntityType : MxType
	{
		protected EntityType(IDocumentObject container)
			: base(container)
		{
		}
	}
}
