using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A convenience base class for parameter type views that exposes the parameter type with the correct type.
	/// </summary>
	/// <typeparam name="TParameterType">The type of parameter type that the view edits.</typeparam>
	public abstract class DefaultParameterTypeView<TParameterType> : IParameterTypeView
		where TParameterType : ParameterType
	{
		/// <summary>
		/// Not checked for null here, unlike the value view base class.
		/// </summary>
		protected TParameterType ParameterType { get; }

		protected DefaultParameterTypeView(TParameterType parameterType)
		{
			this.ParameterType = parameterType;
		}

		/// <inheritdoc />
		public virtual string Caption => Description.Type(typeof(TParameterType));

		/// <summary>
		/// The interface gets the same instance, typed only as the base parameter type.
		/// </summary>
		ParameterType IParameterTypeView.ParameterType => this.ParameterType;

		/// <inheritdoc />
		public virtual void CollectControls(IGroup grp, ICodeAction codeAction)
		{
		}

		/// <inheritdoc />
		public virtual bool OnOKPressed()
		{
			// Returning true lets the dialog close; views with nothing to save keep this.
			return true;
		}
	}
}
