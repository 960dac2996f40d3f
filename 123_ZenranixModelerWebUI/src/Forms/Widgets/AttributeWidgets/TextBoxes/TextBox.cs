/*
 * Models a single-line input that can be bound to string, hashed string and numeric attribute
 * types, with an input mask, formatting settings and a password flag. The mask and password
 * setters go through UndoManager.PropDo for undo. Export resolves the bound attribute to decide
 * what to write: the length limit only for string types, the mask only when one is set, and the
 * formatting settings every time. The same resolution picks the client widget type, so a numeric
 * attribute gets a number input even when the password flag is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes
{
	[DefaultProperty("Name")]
	[UIName("Text box")]
	[ModelClass("Forms", "TextBox")]
	public class TextBox : TextWidget
	{
		/// <summary>
		/// Filled once by the static constructor with the eight attribute types a text box can be
		/// bound to.
		/// </summary>
		private static readonly List<System.Type> allowedTypes = new List<System.Type>();
		static TextBox() {
			allowedTypes.Add(typeof(AutoNumberAttributeType));
			allowedTypes.Add(typeof(CurrencyAttributeType));
			allowedTypes.Add(typeof(FloatAttributeType));
			allowedTypes.Add(typeof(HashedStringAttributeType));
			allowedTypes.Add(typeof(IntegerAttributeType));
			allowedTypes.Add(typeof(LongAttributeType));
			allowedTypes.Add(typeof(StringAttributeType));
			allowedTypes.Add(typeof(DecimalAttributeType));
		}

		public const bool DEFAULT_IS_PASSWORD_BOX = false;

		private readonly UndoAware<string> _inputMask;
		private FormattingInfo formattingInfo;
		private readonly UndoAware<bool> _isPasswordBox;

		public TextBox(IWidgetContainer container)
			: base(container)
		{
			// An empty mask means there is none, and export then skips it.
			_inputMask = new UndoAware<string>(this, "");
			formattingInfo = new FormattingInfo(this);
			_isPasswordBox = new UndoAware<bool>(this, DEFAULT_IS_PASSWORD_BOX);
		}

		[ModelProperty("InputMask")]
		public string InputMask
		{
			get { return _inputMask.Value; }
			set
			{
				UndoManager.PropDo(this, "input mask", () => _inputMask.Value = value);
			}
		}

		[ModelProperty("FormattingInfo")]
		public FormattingInfo FormattingInfo
		{
			get { return this.formattingInfo; }
			set { this.formattingInfo = value; }
		}

		[ModelProperty("IsPasswordBox")]
		public bool IsPasswordBox
		{
			get { return _isPasswordBox.Value; }
			set
			{
				UndoManager.PropDo(this, "is password box", () => _isPasswordBox.Value = value);
			}
		}

		public override string GetNamePrefix()
		{
			return "textBox";
		}

		protected override IEnumerable<System.Type> GetAllowedTypes()
		{
			return allowedTypes;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// Formatting problems are reported after the base widget's problems.
			formattingInfo.Check(problems);
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);

			IAttributeType attrType = AttributePath.Resolve(this).Type;
			// The limit is exported only for string or hashed string attributes with a positive
			// DbMaxLength.
			if (DbMaxLength > 0 && ((attrType as StringAttributeType != null) || (attrType as HashedStringAttributeType != null)))
			{
				JsonWriterUtil.WriteProperty(writer, "maxLength", this.DbMaxLength);
			}

			if (this.InputMask != "")
			{
				JsonWriterUtil.WriteProperty(writer, "mask", this.InputMask);
			}

			// The formatting settings receive the resolved attribute and the export language.
			this.FormattingInfo.WriteProperties(writer, AttributePath.Resolve(this), context.LanguageCode);
		}

		public override string GetHelpPageName() {
			return "Text+Box";
		}

		protected override string GetClientWidgetType()
		{
			IAttributeType attrType = AttributePath.Resolve(this).Type;
			// Any attribute that is neither string nor hashed string gets a number input, and the
			// password flag is not checked in that case.
			if (attrType as StringAttributeType == null && attrType as HashedStringAttributeType == null)
			{
				return "mxui.widget.NumberInput";
			}
			if (this.IsPasswordBox)
			{
				return "mxui.widget.PasswordInput";
			}
			return "mxui.widget.TextInput";
		}

	}
}
