/*
 * Input widget that accepts only enumeration attributes, names new instances with the dropDown
 * prefix and exports as the client EnumSelect widget type.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns
{
	[ModelClass("Forms", "DropDown")]
	public class DropDown : InputWidget
	{
		/// <summary>
		/// Static and shared by every drop-down.
		/// </summary>
		private static readonly List<Type> allowedTypes = ListUtil.New<Type>(typeof(EnumerationAttributeType));

		public DropDown(IWidgetContainer container) 
			: base(container)
		{
		}

		public override string GetNamePrefix()
		{
			return "dropDown";
		}

		protected override IEnumerable<Type> GetAllowedTypes()
		{
			return allowedTypes;
		}

		public override string GetHelpPageName()
		{
			return "Drop-Down+Widget";
		}

		protected override string GetClientWidgetType()
		{
			return "mxui.widget.EnumSelect";
		}
	}
}
