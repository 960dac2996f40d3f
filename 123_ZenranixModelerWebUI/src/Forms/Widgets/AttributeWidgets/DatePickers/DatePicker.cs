/*
 * Date-time input widget with a placeholder that carries its own formatting settings. The
 * constructor gives every picker a FormattingInfo bound to it. Check adds an error when a custom
 * date format is combined with any editability other than Never, then lets the formatting info
 * check itself. Export writes the formatting properties after the base widget properties, using
 * the resolved attribute and the export language.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DatePickers
{
	[ModelClass("Forms", "DatePicker")]
	public class DatePicker : InputWidgetWithPlaceholder
	{
		/// <summary>
		/// Only date-time attributes can be bound; the list is static and shared by all pickers.
		/// </summary>
		private static readonly List<Type> allowedTypes = ListUtil.New<Type>(typeof(DateTimeAttributeType));

		private FormattingInfo formattingInfo;

		public DatePicker(IWidgetContainer container) : base(container)
		{
			formattingInfo = new FormattingInfo(this);
		}

		[ModelProperty("FormattingInfo")]
		public FormattingInfo FormattingInfo
		{
			get { return formattingInfo; }
			internal set { formattingInfo = value; }
		}

		public override string GetNamePrefix()
		{
			return "datePicker";
		}

		protected override IEnumerable<Type> GetAllowedTypes()
		{
			return allowedTypes;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// The inherited editability is tested, so a picker is flagged even when its editable
			// setting comes from an enclosing container.
			if (formattingInfo.DateFormat == DateFormat.Custom && EditableInherited != ConditionSettings.EditableEnum.Never)
			{
				problems.LegacyAddError("A date picker with a custom date format cannot be editable.").At(this);
			}
			FormattingInfo.Check(problems);
		}

		public override string GetHelpPageName()
		{
			return "Date+Picker";
		}

		protected override string GetClientWidgetType()
		{
			return "mxui.widget.DateInput";
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			FormattingInfo.WriteProperties(writer, AttributePath.Resolve(this), context.LanguageCode);
		}
	}
}
