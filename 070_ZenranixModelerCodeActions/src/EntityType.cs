/*
 * Abstract base for object-valued types, labelled "Object" in the UI. Unlike the sealed primitive
 * types, it leaves the data type mapping to subclasses.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	[UIName("Object")]
	[ModelClass("CodeActions", "EntityType", SdkName = "CodeActions$EntityType", OldQualifiedNames = new[] { "JavaActions$EntityType" })]
	public abstract class EntityType : MxType
	{
		protected EntityType(IDocumentObject container) : base(container)
		{ }
	}
}
