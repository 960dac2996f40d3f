/*
 * A named, typed parameter of an app service action, kept in undo-aware fields so that edits to
 * Name and Type go through UndoManager.PropDo. Its identity is not stored: TypedIdentifier is
 * built from the containing action's identifier plus the current Name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.AppServices
{
	[ModelClass("AppServices", "AppServiceActionParameter")]
	public sealed class AppServiceActionParameter : DocumentObject<IAppServiceAction>, IAppServiceActionParameter
	{
		private readonly UndoAware<string> _name;
		private readonly UndoAware<DataType> _type;

		public AppServiceActionParameter(IAppServiceAction container, string name, DataType type)
			: base(container)
		{
			_name = new UndoAware<string>(this, name);
			_type = new UndoAware<DataType>(this, type);
		}

		/// <summary>
		/// Starts with an empty name and DataType.Unknown, which TypeAsString shows as "Any object"
		/// until a type is set.
		/// </summary>
		public AppServiceActionParameter(IAppServiceAction container)
			: this(container, string.Empty, DataType.Unknown)
		{
		}

		[ModelProperty("Name", RetentionType.Definition)]
		public string Name
		{
			get { return _name.Value; }
			set { UndoManager.PropDo(this, "name", () => _name.Value = value); }
		}

		#region IActionParameter Members

		[ModelProperty("Type", RetentionType.Definition)]
		public DataType Type
		{
			get { return _type.Value; }
			set { UndoManager.PropDo(this, "type", () => _type.Value = value); }
		}

		public string TypeAsString
		{
			get
			{
				return Type.IsUnknown
						   ? "Any object"
					   : Type.ToString();
			}
		}

		#endregion

		#region IAppServiceActionParameter Members

		public Identifier<IAppServiceActionParameter> TypedIdentifier
		{
			// A new identifier is built on every access from the current Name, so after a rename
			// the parameter yields a different identifier.
			get { return new AppServiceActionParameterIdentifier(Container.TypedIdentifier, Name); }
		}

		/// <summary>
		/// The untyped identifier is the same object as TypedIdentifier, so both views agree.
		/// </summary>
		Identifier IIdentifiable.Identifier => TypedIdentifier;

		#endregion

		public override string ToString()
		{
			return string.Format("{0} ({1})", _name, TypeAsString);
		}
	}
}
