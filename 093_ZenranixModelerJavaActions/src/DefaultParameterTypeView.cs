/*
 * Is the base editor for a parameter's type. By default it shows no extra controls and always
 * accepts OK.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	public abstract class DefaultParameterTypeView<TParameterType> : IParameterTypeView where TParameterType : ParameterType
	{
		protected TParameterType ParameterType
		{
			get;
		}

		/// <summary>
		/// The explicit interface member exposes the strongly typed property under the base
		/// `ParameterType` type.
		/// </summary>
		ParameterType IParameterTypeView.ParameterType
		{
			get
			{
				return this.ParameterType;
			}
		}

		public virtual string Caption
		{
			get
			{
				// By default the caption describes the parameter type class, not its wrapped model
				// type.
				return Description.Type(typeof(TParameterType));
			}
		}

		protected DefaultParameterTypeView(TParameterType parameterType)
		{
			this.ParameterType = parameterType;
		}

		public virtual void CollectControls(IGroup grp, IJavaAction javaAction)
		{
		}

		public virtual bool OnOKPressed()
		{
			return true;
		}
	}
}
