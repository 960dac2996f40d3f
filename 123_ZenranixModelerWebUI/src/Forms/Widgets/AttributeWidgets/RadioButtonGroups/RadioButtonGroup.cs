/*
 * Radio-button input for boolean or enumeration attributes. Export writes a horizontal flag and an
 * options array with one key/caption pair per possible value. Boolean captions come from the
 * project's system texts, looked up by two fixed keys. Enumeration captions come from each
 * enumeration value's caption text in the export language.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Util;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups
{
	[ModelClass("Forms", "RadioButtonGroup")]
	[UIName("Radio buttons")]
	public class RadioButtonGroup : InputWidget
	{
		public const bool DEFAULT_RENDER_HORIZONTAL = true;

		private const string TRUE_CAPTION_KEY = "zenranix.widget.MxDataGrid.true";

		private const string FALSE_CAPTION_KEY = "zenranix.widget.MxDataGrid.false";

		private readonly UndoAware<bool> _renderHorizontal;

		public RadioButtonGroup(IWidgetContainer container, bool init = true) : base(container)
		{
			this._renderHorizontal = new UndoAware<bool>(this, true);
		}

		/// <summary>
		/// Delegates with init set to false.
		/// </summary>
		private RadioButtonGroup(IWidgetContainer container) : this(container, false)
		{
		}

		[ModelProperty("RenderHorizontal", RetentionType.System)]
		public bool RenderHorizontal
		{
			get
			{
				return this._renderHorizontal.Value;
			}
			set
			{
				this._renderHorizontal.Value = value;
			}
		}

		public Text TrueCaptionText
		{
			get
			{
				// Looked up in the project's system texts on every access, not cached.
				return base.GetProject().SystemTextCollection.FindByKey("zenranix.widget.MxDataGrid.true");
			}
		}

		public Text FalseCaptionText
		{
			get
			{
				return base.GetProject().SystemTextCollection.FindByKey("zenranix.widget.MxDataGrid.false");
			}
		}

		public IAttributeType AttributeType
		{
			get
			{
				// Null when the path is null or its attribute does not resolve.
				return this.AttributePath.Apply((AttributePath path) => path.AttributeId.ApplyResolve(this)).Apply((IAttr attr) => attr.Type);
			}
		}

		protected override IEnumerable<Type> GetAllowedTypes()
		{
			return ListUtil.New<Type>(new Type[]
			{
				typeof(BooleanAttributeType),
				typeof(EnumerationAttributeType)
			});
		}

		public override string GetHelpPageName()
		{
			return "Radio+Buttons";
		}

		protected override string GetClientWidgetType()
		{
			return "mxui.widget.RadioButtonGroup";
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			JsonWriterUtil.WriteProperty(writer, "horizontal", this.RenderHorizontal);
			JsonWriterUtil.WriteStartArrayProperty(writer, "options");
			IAttributeType type = this.AttributeType;
			// Anything that is not boolean is cast to an enumeration type, on the assumption that
			// the attribute is one of the two types GetAllowedTypes permits.
			BooleanAttributeType booleanAttributeType = type as BooleanAttributeType;
			if (booleanAttributeType != null)
			{
				RadioButtonGroup.WriteOptionObject(writer, "true", this.TrueCaptionText.Get(context.LanguageCode));
				RadioButtonGroup.WriteOptionObject(writer, "false", this.FalseCaptionText.Get(context.LanguageCode));
			}
			else
			{
				((EnumerationAttributeType)type).GetEnumerationValues().ForEach(delegate(IEnumerationValue value)
				{
					// The key is the enumeration value name. For example, values Red and Green
					// produce two options, with keys "Red" and "Green" and their localized
					// captions.
					RadioButtonGroup.WriteOptionObject(writer, value.Name, value.CaptionText.Get(context.LanguageCode));
				});
			}
			writer.WriteEndArray();
		}

		/// <summary>
		/// Writes one object of the form {"key": ..., "caption": ...} inside the options array.
		/// </summary>
		private static void WriteOptionObject(JsonWriter writer, string key, string caption)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "key", key);
			JsonWriterUtil.WriteProperty(writer, "caption", caption);
			writer.WriteEndObject();
		}
	}
}
