namespace Zenranix.Modeler.DomainModels
{
	using System.Diagnostics.CodeAnalysis;

	using Zenranix.Modeler.Utility.Filters;
	using Zenranix.Modeler.Utility;
	using System.Drawing.Imaging;

	using Zenranix.Modeler.Utility.Formatter;
	using TypeSystem;

	/// <summary> 
	/// Determines what kind of attribute is indexed on an entity.
	/// </summary>
	public enum IndexedAttributeType
	{
		/// <summary>
		/// Non-system attribute
		/// </summary>
		Normal,

		/// <summary>
		/// System.CreatedDate attribute
		/// </summary>
		CreatedDate,

		/// <summary>
		/// System.ChangedDate attribute
		/// </summary>
		ChangedDate
	}
}
