using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.DomainModels
{
	using System;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Interface IAttributeType
	///</summary>
	[ModelInterface("DomainModels", "AttributeType")]
	public partial interface IAttributeType
		:
			IDocumentObject<IDocumentObject>,
			IDocumentObject,
			IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement,
			Zenranix.ModelSDK.Structures.IElement<IDocumentObject>

	{
		/// <summary>
		/// Gets the default value of an attribute with the given type.
		/// </summary>
		/// <returns>System.String.</returns>
		string GetDefaultDefaultValue();

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <returns>The data type.</returns>
		Common.DataType GetDataType();

		/// <summary>
		/// Checks if the given value is equal to the value in the document. If this is not the case, an error message is given.
		/// </summary>
		/// <param name="value">The value.</param>
		Result CheckValue(string value);
		/// <summary>
		/// Read-only description of this attribute type.
		/// </summary>
		string Description { get; }
	}
}
