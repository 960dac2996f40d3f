/*
 * Stores, for each enumeration value, the name of the matching member in the remote OData
 * enumeration, undo-aware and empty by default. ODataRemoteEnumerationSource.Check reads these
 * names to compare them with the schema's values.
 */
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ODataRemoteEnumerationValue", SdkName = "Rest$ODataRemoteEnumerationValue")]
	public sealed class ODataRemoteEnumerationValue : RemoteEnumerationValue
	{
		public const string DEFAULT_REMOTE_NAME = "";

		private readonly UndoAware<string> _remoteName;

		public ODataRemoteEnumerationValue(EnumerationValue container)
		  : base(container)
		{
			_remoteName = new UndoAware<string>(this, DEFAULT_REMOTE_NAME, false);
		}

		[ModelProperty("RemoteName", RetentionType.Both, SdkName = "remoteName")]
		public string RemoteName
		{
			get => _remoteName.Value;
			set => _remoteName.Value = value;
		}
	}
}
