/*
 * An association source that can only be navigated from parent to child, and that can be created
 * and updated only from the parent side. It also stores an undo-aware reference string, which
 * starts out as DEFAULT_REFERENCE.
 */
namespace Zenranix.Modeler.DomainModels
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Storage;

	[ModelClass("DomainModels", "OqlViewAssociationSource", SdkName = "DomainModels$OqlViewAssociationSource")]
	public sealed class OqlViewAssociationSource: AssociationSource
	{
		public const string DEFAULT_REFERENCE = "";
		private readonly Zenranix.Modeler.Utility.UndoAware<string> _reference;

		public override Navigability Navigability => Navigability.ParentToChild;

		public override bool UpdatableFromParent => true;

		public override bool UpdatableFromChild => false;

		public override bool CreatableFromParent => true;

		public override bool CreatableFromChild => false;

		public OqlViewAssociationSource(AbstractAssociation container): base(container)
		{
			// The reference begins at DEFAULT_REFERENCE and its changes go through undo-aware
			// storage.
			_reference = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_REFERENCE, false);
		}

		[ModelProperty("Reference", RetentionType.Always, SdkName = "reference")]
		public string Reference
		{
			get { return _reference.Value; }
			set { _reference.Value = value; }
		}
	}
}
