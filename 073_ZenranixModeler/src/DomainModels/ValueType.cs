using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// Base for attribute types. By default everything is allowed, and subclasses override what
	/// they restrict.
	/// </summary>
	[ModelClass("DomainModels", "ValueType", SdkName = "DomainModels$ValueType")]
	public abstract class ValueType : DocumentObject<Attr>, ICheckable
	{
		public abstract void Check(IProblems problems);

		/// <summary>
		/// False unless a subclass overrides it.
		/// </summary>
		public virtual bool IsComplex { get { return false; } }

		/// <summary>
		/// <c>true</c> if values of this type can be used to sort association lists via XPath.
		/// </summary>
		public virtual Result IsSortable { get; } = Result.Success();
		/// <summary>
		/// <c>true</c> if values of this type can be used to filter association lists via XPath.
		/// </summary>
		public virtual Result IsFilterable { get; } = Result.Success();

		public virtual bool CanEdit { get; } = true;

		public virtual bool CanEditName { get; } = true;

		public virtual bool CanDeleteFromModel { get; } = true;

		public virtual bool CanEditLocalize { get; } = true;

		public virtual bool IsUpdatable { get; } = true;

		public virtual bool IsCreatable { get; } = true;

		protected ValueType(Attr container) : base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}
}
