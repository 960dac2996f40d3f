using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// Fluent wrapper that configures an existing PropertySpec in place; every method mutates the
	/// wrapped spec and returns this for chaining.
	/// </summary>
	public class TypedControlSpec<T> : IEditablePropertySpec<T>, IEditablePropertySpec<T, IEditablePropertySpec<T>>
	{
		private readonly PropertySpec<T> property;

		internal TypedControlSpec(PropertySpec<T> control)
		{
			property = control;
		}

		public PropertySpec<T> Property
		{
			get { return property; }
		}

		public TypedControlSpec<T> Get(Func<T> getter)
		{
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(getter, "getter");
			property.Getter = getter;
			return this;
		}

		public TypedControlSpec<T> Set(Action<T> setter)
		{
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(setter, "setter");
			property.Setter = setter;
			return this;
		}

		public TypedControlSpec<T> SetWithUndo(IUndoManagerProvider provider, Action<T> setter)
		{
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(setter, "setter");
			// The undo entry is labelled with the property name minus '&' mnemonic markers; the
			// name is read when the setter runs, not when it is registered.
			property.Setter = v => UndoManager.PropDo(provider, property.Name.LocalizedValue.Replace("&", ""), () => setter.Invoke(v));
			return this;
		}

		/// <summary>
		/// Only use this when necessary.
		/// </summary>
		[PublicAPI]
		public TypedControlSpec<T> MakeDefaultProperty()
		{
			property.IsDefaultProperty = true;
			return this;
		}

		public TypedControlSpec<T> ShowLabel(bool showLabel = true)
		{
			property.ShowLabel = showLabel;
			return this;
		}

		public TypedControlSpec<T> LabelText(LocalizableString labelText)
		{
			property.LabelText = labelText;
			return this;
		}

		public TypedControlSpec<T> ToolTip(LocalizableString toolTip)
		{
			// avoid useless empty (&) tooltips being created
			// because ControlUtil checks if ToolTip is empty
			property.ToolTip = string.IsNullOrEmpty(toolTip.LocalizedValue) ? null : toolTip;
			return this;
		}

		public TypedControlSpec<T> Editable(bool editable = true)
		{
			property.IsEditable = editable;
			return this;
		}

		public TypedControlSpec<T> Width(int width)
		{
			// Zero means auto-size; negative widths are rejected before the spec is touched.
			Zenranix.Modeler.Utility.Validate.Argument(width >= 0, "width should be zero (auto-size) or greater");
			property.Width = width;
			return this;
		}

		/// <summary>
		/// Only use this when necessary.
		/// The caption is not shown so that the control can be placed close to another control to the left
		/// Please do not use '&'s in the caption to underline later sections
		/// </summary>
		[PublicAPI]
		public TypedControlSpec<T> Indent(int indent)
		{
			// Replaces any indent set earlier, including one set by IndentControlMargin.
			property.Indent = new AbsoluteWidth(indent);
			return this;
		}

		/// <summary>
		/// Only use this when necessary.
		/// The caption is not shown so that the control can be placed close to another control to the left.
		/// Please do not use '&'s in the caption to underline later sections
		/// </summary>
		[PublicAPI]
		public TypedControlSpec<T> IndentControlMargin()
		{
			property.Indent = new ControlMarginWidth();
			return this;
		}

		public TypedControlSpec<T> Resizable(bool resizable = true)
		{
			property.SetResizable(resizable);
			return this;
		}

		public TypedControlSpec<T> Validate(Func<Validation> validationCode)
		{
			property.Validation = validationCode;
			return this;
		}

		public TypedControlSpec<T> Focused(bool focused = true)
		{
			property.Focused = focused;
			return this;
		}

		public TypedControlSpec<T> Tag(object obj)
		{
			property.Tag = obj;
			return this;
		}

		/// <summary>
		/// The callback receives the created editor control for extra setup.
		/// </summary>
		public TypedControlSpec<T> InitControl(Action<Eto.Forms.Control> initControl)
		{
			property.InitControl = initControl;
			return this;
		}

		public TypedControlSpec<T> EditorType(Type propertyEditorType)
		{
			property.EditorType = propertyEditorType;
			return this;
		}

		public TypedControlSpec<T> DefaultValue(T defaultValue)
		{
			property.DefaultValue = defaultValue;
			return this;
		}

		public TypedControlSpec<T> Target(Target target)
		{
			property.Target = target;
			return this;
		}

		public TypedControlSpec<T> Margin(int all)
		{
			property.Margin(all);
			return this;
		}

		public TypedControlSpec<T> Margin(int? top = null, int? right = null, int? bottom = null, int? left = null)
		{
			property.Margin(top, right, bottom, left);
			return this;
		}
		
		public TypedControlSpec<T> Category(PropertyCategory category)
		{
			property.Category = category;
			return this;
		}

		/// <summary>
		/// Explicit interface members forward to the public methods so both call paths share the
		/// same validation.
		/// </summary>
		IEditablePropertySpec<T> IEditablePropertySpec<T, IEditablePropertySpec<T>>.Set(Action<T> setter)
		{
			return Set(setter);
		}

		IEditablePropertySpec<T> IEditablePropertySpec<T, IEditablePropertySpec<T>>.DefaultValue(T defaultValue)
		{
			return DefaultValue(defaultValue);
		}

		IEditablePropertySpec<T> IEditablePropertySpec<T, IEditablePropertySpec<T>>.Get(Func<T> getter)
		{
			return Get(getter);
		}
	}
}
