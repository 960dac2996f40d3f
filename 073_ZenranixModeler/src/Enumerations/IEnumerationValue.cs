namespace Zenranix.Modeler.Enumerations
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Texts;
	using Zenranix.Modeler.Utility;
	using Zenranix.Common;
	using Zenranix.Modeler.Images;

	/// <summary>
	/// Interface IEnumerationValue
	///</summary>
	public partial interface IEnumerationValue
		:
			IIdentifiable,
			Zenranix.Modeler.Utility.INamedObject,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Projects.IHasContext,
			IDocumentObject
	{
		/// <summary>
		/// Gets or sets the caption.
		/// </summary>
		/// <value>The caption.</value>
		string Caption { get; set; }
		
		/// <summary>
		/// Typed identifier of this value.
		/// </summary>
		EnumerationValueIdentifier Identifier
		{
			get;
		}

		/// <summary>
		/// Gets the caption.
		/// </summary>
		/// <value>The caption.</value>
		[UsedImplicitly]
		Text CaptionText
		{
			// Marked as used implicitly, so it may be reached through reflection even when no
			// direct caller exists. Read-only, unlike Caption.
			get;
		}
		
		/// <summary>
		/// Gets or sets the image id.
		/// </summary>
		/// <value>The image id.</value>
		ImageIdentifier ImageId
		{
			// Image for this value; Image returns what it resolves to.
			get;
			// Changing the id changes what Image returns.
			set;
		}

		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <value>The image.</value>
		Images.MxImage Image
		{
			// Read-only; follows from ImageId.
			get;
		}

		/// <summary>
		/// Print to XPath string.
		/// </summary>
		/// <returns>Xpath string for the enumeration value</returns>
		string ToExpressionString();
	}
}
