namespace Zenranix.Modeler.Enumerations
{
	using System.Collections.Generic;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Texts;
	using Zenranix.Modeler.Utility;


	/// <summary>
	/// Interface IEnumeration
	///</summary>
	public partial interface IEnumeration
		:
			INamedDocument,
			Zenranix.Modeler.Storage.IStorageUnit,
			IDocumentedObject,
			ICopyable,
			IDeletable,
			Zenranix.Modeler.DomainModels.IDomainElement,
			IHasExportLevel

	{
		/// <summary>
		/// Gets (and sets) the identifier of this document.
		/// </summary>
		/// <value>The identifier.</value>
		EnumerationIdentifier Identifier
		{
			// Read-only here, although the summary mentions setting.
			get;
		}

		/// <summary>
		/// Gets the values.
		/// </summary>
		/// <value>The values.</value>
		/// <summary>
		/// The remote service the enumeration comes from; null for an enumeration of the app itself.
		/// </summary>
		RemoteEnumerationSource RemoteSource
		{
			get;
		}

		IEnumerable<IEnumerationValue> Values
		{
			// The values of this enumeration.
			get;
		}

		/// <summary>
		/// Gets the values string.
		/// </summary>
		/// <value>The values string.</value>
		string ValuesString
		{
			// Read-only; built by the implementation from the values.
			get;
		}

		/// <summary>
		/// Finds the value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Core.IEnumerationValue.</returns>
		IEnumerationValue FindValue(string value);
	}
}
