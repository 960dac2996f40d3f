/*
 * Base for association sources that a subclass ties to a remote id, a remote name and
 * documentation, all abstract here. Four runtime-retained boolean properties repeat the base
 * class's updatable and creatable flags for the parent and child sides. Each property goes through
 * a private getter that only reads the matching inherited flag.
 */
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RemoteAssociationSource", SdkName = "DomainModels$RemoteAssociationSource")]
	public abstract class RemoteAssociationSource : AssociationSource
	{
		/// <summary>
		/// These private properties exist only to publish the inherited flags under Runtime
		/// retention; nothing else in the class reads them.
		/// </summary>
		[ModelProperty("UpdatableFromParentRuntime", RetentionType.Runtime, SdkName = "updatableFromParentRuntime")]
		private bool UpdatableFromParentRuntime
		{
			get
			{
				return GetUpdatableFromParentRuntime();
			}
		}

		[ModelProperty("UpdatableFromChildRuntime", RetentionType.Runtime, SdkName = "updatableFromChildRuntime")]
		private bool UpdatableFromChildRuntime
		{
			get
			{
				return GetUpdatableFromChildRuntime();
			}
		}

		[ModelProperty("CreatableFromParentRuntime", RetentionType.Runtime, SdkName = "creatableFromParentRuntime")]
		private bool CreatableFromParentRuntime
		{
			get
			{
				return GetCreatableFromParentRuntime();
			}
		}

		[ModelProperty("CreatableFromChildRuntime", RetentionType.Runtime, SdkName = "creatableFromChildRuntime")]
		private bool CreatableFromChildRuntime
		{
			get
			{
				return GetCreatableFromChildRuntime();
			}
		}

		public abstract string RemoteId { get; }

		public abstract string GetRemoteName();

		public abstract ElementDocumentation GetDocumentation();

		private bool GetUpdatableFromParentRuntime()
		{
			return UpdatableFromParent;
		}

		private bool GetUpdatableFromChildRuntime()
		{
			return UpdatableFromChild;
		}

		private bool GetCreatableFromParentRuntime()
		{
			return CreatableFromParent;
		}

		private bool GetCreatableFromChildRuntime()
		{
			return CreatableFromChild;
		}

		/// <summary>
		/// The owning association is passed to AssociationSource unchanged.
		/// </summary>
		protected RemoteAssociationSource(AbstractAssociation container) : base(container)
		{
		}
	}
}
