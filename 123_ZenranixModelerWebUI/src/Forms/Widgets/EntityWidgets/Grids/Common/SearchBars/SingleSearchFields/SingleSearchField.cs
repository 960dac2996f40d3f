/*
 * Abstract base for a search bar field that compares one attribute with user input. It stores a
 * caption, field type, default value, attribute path and operator in undo-aware fields. Subclasses
 * supply GetAllowedTypes, which Check uses to validate the attribute. The caption is not created
 * by the constructor; Init or SetAttributePathAndUpdateLabel creates it. Check reports at most one
 * attribute problem: a missing path, then an unresolved attribute, then a disallowed type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields
{
	/// <summary>
	/// A search field of a search bar that compares one attribute (of the grid's entity, or
	/// reached over associations) with the value the user enters.
	/// </summary>
	[ModelClass("Forms", "SingleSearchField", SdkName = "Pages$SingleSearchField")]
	public abstract class SingleSearchField : ControlBarItem
	{
		private readonly UndoAware<Text> _caption;
		private readonly UndoAware<SearchFieldType> _type;
		private readonly UndoAware<string> _defaultValue;
		private readonly UndoAware<AttributePath> _attributePath;
		private readonly UndoAware<SearchFieldOperator> _operator;

		/// <summary>
		/// Caption starts null, so code reading Caption before Init or
		/// SetAttributePathAndUpdateLabel gets null.
		/// </summary>
		protected SingleSearchField(IControlBar container) : base(container)
		{
			_caption = new UndoAware<Text>(this, null);
			_type = new UndoAware<SearchFieldType>(this, SearchFieldType.Normal);
			_defaultValue = new UndoAware<string>(this, "");
			_attributePath = new UndoAware<AttributePath>(this, null);
			_operator = new UndoAware<SearchFieldOperator>(this, SearchFieldOperator.Equal);
		}

		/// <summary>
		/// Gives the new field its (still empty) caption.
		/// </summary>
		protected void Init(string languageCode)
		{
			Caption = new Text(this);
			// Writes an empty caption for languageCode only; the Text's other languages stay
			// unset.
			Caption.Set(languageCode, "");
		}

		[ModelProperty("Caption", RetentionType.Owned, SdkName = "caption", IsPublic = true)]
		public Text Caption
		{
			get { return _caption.Value; }
			set
			{
				_caption.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("Type", RetentionType.Persistent, SdkName = "type", IsPublic = true)]
		public SearchFieldType Type
		{
			get { return _type.Value; }
			set { _type.Value = value; }
		}

		[ModelProperty("DefaultValue", RetentionType.Persistent, SdkName = "defaultValue", IsPublic = true)]
		public string DefaultValue
		{
			get { return _defaultValue.Value; }
			set { _defaultValue.Value = value; }
		}

		[ModelProperty("AttributePath", RetentionType.Model, SdkName = "attributeRef", Optional = true)]
		public AttributePath AttributePath
		{
			get { return _attributePath.Value; }
			set { _attributePath.Value = value; }
		}

		[ModelProperty("Operator", RetentionType.Persistent, SdkName = "operator", IsPublic = true)]
		public SearchFieldOperator Operator
		{
			get { return _operator.Value; }
			set { _operator.Value = value; }
		}

		/// <summary>
		/// The attribute types the field can search on; hasSteps tells whether the attribute is
		/// reached over associations.
		/// </summary>
		public abstract IEnumerable<Type> GetAllowedTypes(bool hasSteps);

		/// <summary>
		/// Points the field at the attribute and captions it with the attribute's name.
		/// </summary>
		public void SetAttributePathAndUpdateLabel(AttributePath attributePath, string languageCode)
		{
			// The path is stored even when null or unresolved; the caption changes only when the
			// attribute resolves.
			AttributePath = attributePath;
			var attribute = attributePath?.Resolve(this);
			if (attribute == null)
				return;
			// Recreated when null, which is the state before Init ran.
			if (Caption == null)
				Caption = new Text(this);
			// Overwrites only the languageCode caption, with the attribute name run through
			// DeCamelCase.
			Caption.Set(languageCode, attribute.Name.DeCamelCase());
		}

		/// <summary>
		/// Base checks run first. Each early return stops later checks, since they need a path and
		/// then a resolved attribute.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (AttributePath == null)
			{
				problems.LegacyAddError("No attribute selected for search field.").At(this);
				return;
			}
			var attribute = AttributePath.Resolve(this);
			if (attribute == null)
			{
				problems.LegacyAddError("The attribute of the search field no longer exists.").At(this);
				return;
			}
			// HasSteps lets subclasses allow different types for attributes reached over
			// associations. IsInstanceOfType accepts attribute types that derive from an allowed
			// type. An empty allowed list makes every attribute fail.
			if (!GetAllowedTypes(AttributePath.HasSteps).Any(t => t.IsInstanceOfType(attribute.Type)))
				problems.LegacyAddError("Attribute '{0}' of type '{1}' is not allowed in this search field.", attribute.Name, Description.Type(attribute.Type)).At(this);
		}
	}
}
