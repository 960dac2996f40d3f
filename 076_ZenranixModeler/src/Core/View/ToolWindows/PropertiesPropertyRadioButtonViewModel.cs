/*
 * Adds layout and disabled entries to the choice view model for radio-button display. The base
 * constructor first requires a choice view state, so the view state has to pass both type checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class PropertiesPropertyRadioButtonViewModel : PropertiesPropertyChoiceViewModel
	{
		internal Orientation Orientation { get; }
		internal IEnumerable<object> DisabledValues { get; }

		public PropertiesPropertyRadioButtonViewModel(IPropertyContext propertyContext) :
			base(propertyContext)
		{
			if (!(propertyContext.PropertyInfo.ViewState is RadioButtonPropertyViewState viewState))
			{
				throw new InvalidOperationException();
			}
			// When RenderVertically is true the buttons stack vertically; otherwise they sit side
			// by side.
			Orientation = viewState.RenderVertically ? Orientation.Vertical : Orientation.Horizontal;
			// A null list becomes empty, so callers can enumerate DisabledValues without checking
			// for null.
			DisabledValues = viewState.DisabledValues ?? Enumerable.Empty<object>();
		}
	}
}
