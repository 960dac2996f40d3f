/*
 * Lists a form element's children by flattening its groups; for a TabControlSpec, the visible
 * children are only the selected page's elements, with no selection treated as page 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.UIFramework
{
	internal static class FormElementUtil
	{
		public static IEnumerable<FormElement> GetChildElements(this FormElement formElement)
		{
			return formElement.Groups.SelectMany(g => g.Elements);
		}

		public static IEnumerable<FormElement> GetVisibleChildElements(this FormElement formElement)
		{
			var tcSpec = formElement as TabControlSpec;
			if (tcSpec == null)
			{
				return GetChildElements(formElement);
			}
			else
			{
				return tcSpec.Pages[tcSpec.SelectedIndex.GetValueOrDefault()].Elements;
			}
		}
	}
}
