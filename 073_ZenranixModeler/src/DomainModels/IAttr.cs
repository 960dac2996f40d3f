using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.DomainModels
{
	using System;

	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.ORM;

	/// <summary>
	/// Interface IAttribute
	/// </summary> 
	[UIName("Attribute")]
	public interface IAttr
		:
			IDocumentedObject,
			IDocumentObject,
			IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement,
			Zenranix.Modeler.Common.IIdentifiable,
			Zenranix.Modeler.Utility.INamedObject


	{
		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		/// <value>The GUID.</value>
		Guid Guid
		{
			// Settable; this is kept apart from the read-only Identifier.
			get;
			set;
		}

		/// <summary>
		/// Typed identifier of this attribute.
		/// </summary>
		AttributeIdentifier Identifier
		{
			get;
		}

		/// <summary>
		/// Gets the container.
		/// </summary>
		/// <value>The container.</value>
		IEntity Container
		{
			// The entity that owns this attribute.
			get;
		}

		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <value>The full name.</value>
		string FullName
		{
			// Read-only; built by the implementation from the attribute and its context.
			get;
		}

		/// <summary>
		/// Gets the name and type.
		/// </summary>
		/// <value>The name and type.</value>
		string NameAndType
		{
			// Read-only display text that combines the name and the type.
			get;
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		ValueType Value
		{
			// Read-only; no setter is exposed.
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is calculated.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is calculated; otherwise, <c>false</c>.
		/// </value>
		bool IsCalculated
		{
			// Read-only; worked out by the implementation.
			get;
		}

		/// <summary>
		/// Gets or sets the attribute type.
		/// </summary>
		/// <value>The type of the attribute.</value>
		IAttributeType Type
		{
			// Changing the type can change which default values CheckValue accepts.
			get;
			set;
		}

		/// <summary>
		/// Gets the default value.
		/// </summary>
		/// <returns>System.String.</returns>
		string GetDefaultValue();

		/// <summary>
		/// Sets the default value.
		/// </summary>
		/// <param name="value">The value.</param>
		[PublicAPI]
		void SetDefaultValue(string value);

		/// <summary>
		/// Ask here what a caller may do with the attribute before changing it.
		/// </summary>
		IAttributeCapabilities Capabilities { get; }
	}

	/// <summary>
	/// Capabilities of an attribute
	/// </summary>
	public interface IAttributeCapabilities
	{
		/// <summary>
		/// Whether the attribute can be used in filters.
		/// </summary>
		bool IsFilterable { get; }

		/// <summary>
		/// Whether the attribute can be used for sorting.
		/// </summary>
		bool IsSortable { get; }

		/// <summary>
		/// Unlike the association form, this is a plain bool and gives no reason.
		/// </summary>
		bool CanBeUsedInOql { get; }

		/// <summary>
		/// Kept apart from CanEdit: deleting and editing are checked one by one.
		/// </summary>
		bool CanDeleteFromModel { get; }

		/// <summary>
		/// General edit permission; name and documentation have their own checks below.
		/// </summary>
		bool CanEdit { get; }

		/// <summary>
		/// Checked apart from CanEdit.
		/// </summary>
		bool CanEditName { get; }

		/// <summary>
		/// Checked apart from CanEdit.
		/// </summary>
		bool CanEditDocumentation { get; }

		/// <summary>
		/// A Result, so a refusal to write can carry its reason.
		/// </summary>
		Result CanWrite { get; }
	}
}
