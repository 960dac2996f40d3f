#nullable disable
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{ 
	/// <summary>
	/// UIName gives the user-facing name "Attribute" for this interface.
	/// </summary>
	[UIName("Attribute")]
	public interface IAttr : IDocumentedObject, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, IIdentifiable, INamedObject, IHasExportLevel
	{
		System.Guid DataStorageGuid { get; set; }
		AttributeIdentifier Identifier { get; }
		IEntity Container { get; }
		string FullName { get; }
		string NameAndType { get; }
		ValueType Value { get; }
		bool IsCalculated { get; }
		IAttributeType Type { get; set; }
		string GetDefaultValue();
		/// <summary>
		/// SetDefaultValue is marked as public API, so changing its signature affects outside
		/// callers.
		/// </summary>
		[Zenranix.Common.PublicAPIAttribute] void SetDefaultValue(string value);
		IAttributeCapabilities Capabilities { get; }
		/// <summary>
		/// The enumeration of an enumeration attribute; null for other types.
		/// </summary>
		Zenranix.Modeler.Enumerations.EnumerationIdentifier EnumerationId { get; }
		/// <summary>
		/// The values of an enumeration attribute's enumeration; none for other types.
		/// </summary>
		System.Collections.Generic.IEnumerable<Zenranix.Modeler.Enumerations.IEnumerationValue> GetEnumerationValues();
		/// <summary>
		/// The microflow that calculates a calculated attribute's value; null for a stored one.
		/// </summary>
		Zenranix.Modeler.Microflows.IMicroflow GetValueMicroflow();

	}

	/// <summary>
	/// IsFilterable, IsSortable and CanWrite return Result; the remaining capability members are
	/// plain bools.
	/// </summary>
	public interface IAttributeCapabilities
	{
		Zenranix.Modeler.Utility.Result IsFilterable { get; }
		Zenranix.Modeler.Utility.Result IsSortable { get; }
		bool CanBeUsedInOql { get; }
		bool CanDeleteFromModel { get; }
		bool CanEdit { get; }
		bool CanEditStringLength { get; }
		bool CanEditName { get; }
		bool CanEditLocalize { get; }
		bool CanEditDocumentation { get; }
		bool CanEditDefaultValue { get; }
		Zenranix.Modeler.Utility.Result CanWrite { get; }
	}
}
