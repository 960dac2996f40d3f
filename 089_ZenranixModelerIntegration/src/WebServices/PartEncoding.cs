using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;


namespace Zenranix.Modeler.Integration.WebServices
{
	/**
	 * Describes the encoding of a soap operation part, with a part name. and a part type.
	 */
	[ModelClass("WebServices", "PartEncoding")]
	public class PartEncoding : DocumentObject<OperationInfo>
	{
		private string partName; // can be empty
		private string partXsdType; // e.g. xsd:string
		
		/// <summary>
		/// Neither argument is checked, so a null name or type is stored as given.
		/// </summary>
		public PartEncoding(OperationInfo container, string partName, string partXsdType) : base(container)
		{
			this.partName = partName;
			this.partXsdType = partXsdType;
		}

		/// <summary>
		/// Both fields start as empty strings, never null, when only the container is given.
		/// </summary>
		public PartEncoding(OperationInfo container) : this(container, "", "")
		{
		}

		[ModelProperty("PartName")]
		protected string PartName
		{
			get
			{
				return partName;
			}
			set
			{
				partName = value;
			}
		}

		[ModelProperty("PartXsdType")]
		protected string PartXsdType
		{
			get
			{
				return partXsdType;
			}
			set
			{
				partXsdType = value;
			}
		}

	}
}
