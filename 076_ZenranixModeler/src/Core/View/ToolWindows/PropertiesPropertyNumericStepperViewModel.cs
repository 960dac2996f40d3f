/*
 * Holds the range, step and display format for an integer stepper, all copied once from the
 * property's numeric stepper view state. Because commitOnValueChanged is false, a changed Value
 * reaches the object only when Commit is called.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyNumericStepperViewModel : PropertiesPropertyViewModel<int>
	{
		public int Minimum { get; }
		public int Maximum { get; }
		public int Increment { get; }
		public string FormatString { get; }

		public PropertiesPropertyNumericStepperViewModel(IPropertyContext propertyContext) :
			base(propertyContext, commitOnValueChanged: false)
		{
			if (!(propertyContext.PropertyInfo.ViewState is NumericStepperPropertyViewState viewState))
			{
				throw new InvalidOperationException();
			}
			Minimum = viewState.Minimum;
			Maximum = viewState.Maximum;
			Increment = viewState.Increment;
			FormatString = viewState.FormatString;
		}
	}
}
