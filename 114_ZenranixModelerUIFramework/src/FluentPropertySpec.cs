using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
	/// <summary>
	/// Base for self-typed property specs; every fluent method returns this cast to TSpec.
	/// </summary>
	public abstract class FluentPropertySpec<T, TSpec> :
		PropertySpec<T>,
		IEditablePropertySpec<T>,
		IEditablePropertySpec<T, IEditablePropertySpec<T>>
		where TSpec : FluentPropertySpec<T, TSpec>
	{
		protected FluentPropertySpec(LocalizableString name)
			: base(name)
		{
		}

		/// <summary>
		/// Fetcher function for the current value of the property.
		/// The function result will be cached, but it will be reevaluated after a tab-out.
		/// </summary>
		public TSpec Get(Func<T> getter)
		{
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(getter, "getter");
			Getter = getter;
			return (TSpec) this;
		}

		/// <summary>
		/// Setter function that gets called when the property is committed (for example: after a tab-out or an undo or a redo).
		/// </summary>
		public TSpec Set(Action<T> setter)
		{
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(setter, "setter");
			Setter = setter;
			return (TSpec) this;
		}

		/// <summary>
		/// Setter function that gets called when the property is committed (for example: after a tab-out or an undo or a redo).
		/// Puts the given action on the undo stack with the label of <see cref="Name"/>.
		/// </summary>
		public virtual TSpec SetWithUndo(IUndoManagerProvider provider, Action<T> setter)
		{
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(setter, "setter");
			// The undo label is the name with '&' mnemonic markers removed; provider is not
			// checked here.
			Setter = v => UndoManager.PropDo(provider, Name.LocalizedValue.Replace("&", ""), () => setter.Invoke(v));
			return (TSpec) this;
		}

		/// <summary>
		/// If true, this property will be immediately editable when user selects the containing <see cref="PropertiesControl"/>,
		/// but also will it be eligible to become the default control of said containing control. The default control is used
		/// when user clicks on the <see cref="PropertiesControl"/> to determine which control should gain focus (only when
		/// the user clicks outside the <see cref="PropertiesControl"/>, it tries to give focus to specifically this control).
		///
		/// Don't use this unless you really need this.
		///
		/// Default false.
		/// </summary>
		[PublicAPI]
		public TSpec MakeDefaultProperty()
		{
			IsDefaultProperty = true;
			return (TSpec) this;
		}

		/// <summary>
		/// Determines if the property has a label at the left.
		///
		/// Defaults to true.
		/// </summary>
		[PublicAPI]
		public TSpec ShowLabel(bool show = true)
		{
			// base is needed because this method hides the inherited ShowLabel member.
			base.ShowLabel = show;
			return (TSpec) this;
		}

		IEditablePropertySpec<T> IEditablePropertySpec<T, IEditablePropertySpec<T>>.Set(Action<T> setter)
		{
			return Set(setter);
		}

		/// <summary>
		/// Determines if the property is editable.
		///
		/// Defaults to true.
		/// </summary>
		public TSpec Editable(bool _editable = true)
		{
			IsEditable = _editable;
			return (TSpec) this;
		}

		/// <summary>
		/// The property grid edits the value with this editor type.
		/// </summary>
		public TSpec SetEditorType(Type type)
		{
			EditorType = type;
			return (TSpec) this;
		}

		[PublicAPI]
		public TSpec Resizable(bool resizable = true)
		{
			SetResizable(resizable);
			return (TSpec) this;
		}

		/// <summary>
		/// The width of the control that is used to edit the property,
		/// does not apply to the property label.
		/// If the width is set to 0, the control will use the remaining
		/// available width in the grid.
		/// Valid values for width are 0 and values greater than 0.
		///
		/// By default the control will use the remaining available width in the grid.
		/// </summary>
		[PublicAPI]
		public TSpec Width(int width)
		{
			// Unlike TypedControlSpec.Width, negative values are not rejected here.
			base.Width = width;
			return (TSpec) this;
		}

		/// <summary>
		/// Determines the default value of the property (to be used at least by <see cref="IModifyCommandPropertyEditorSpec"/>).
		///
		/// By default, the value is the <see cref="default"/> value of the given type T:
		/// * false for <see cref="bool"/>s
		/// * 0 for <see cref="int"/>s
		/// * null for reference types
		/// </summary>
		[PublicAPI]
		public TSpec DefaultValue(T defaultValue)
		{
			base.DefaultValue = defaultValue;
			return (TSpec) this;
		}

		/// <summary>
		/// Determines if the property should be shown in <see cref="Target.Title"/> or <see cref="Target.Form"/>
		/// or <see cref="Target.Both"/>.
		///
		/// Defaults to <see cref="Target.Both"/>.
		/// </summary>
		[PublicAPI]
		public TSpec Target(Target target)
		{
			base.Target = target;
			return (TSpec) this;
		}

		/// <summary>
		/// Set a custom validation code.
		/// </summary>
		[PublicAPI]
		public TSpec Validate(Func<Validation> validationCode)
		{
			Validation = validationCode;
			return (TSpec) this;
		}

		IEditablePropertySpec<T> IEditablePropertySpec<T, IEditablePropertySpec<T>>.DefaultValue(T defaultValue)
		{
			return DefaultValue(defaultValue);
		}

		[PublicAPI]
		public TSpec Focused(bool focused = true)
		{
			base.Focused = focused;
			return (TSpec) this;
		}

		/// <summary>
		/// Only use this when necessary.
		/// The caption is not shown so that the control can be placed close to another control to the left.
		/// Please do not use '&'s in the caption to underline later sections
		/// </summary>
		[PublicAPI]
		public TSpec IndentControlMargin()
		{
			Indent = new ControlMarginWidth();
			return (TSpec) this;
		}

		IEditablePropertySpec<T> IEditablePropertySpec<T, IEditablePropertySpec<T>>.Get(Func<T> getter)
		{
			return Get(getter);
		}

		[PublicAPI]
		public TSpec ToolTip(LocalizableString toolTip)
		{
			// avoid useless empty (&) tooltips being created
			// because ControlUtil checks if ToolTip is empty
			base.ToolTip = string.IsNullOrEmpty(toolTip.LocalizedValue) ? null : toolTip;
			return (TSpec) this;
		}
		
		/// <summary>
		/// Allow a user to pass along any kind of object that is stored with a specified <see cref="Control"/>
		/// </summary>
		[PublicAPI]
		public TSpec Tag(object tag)
		{
			base.Tag = tag;
			return (TSpec) this;
		}

		[PublicAPI]
		public TSpec Category(PropertyCategory category)
		{
			base.Category = category;
			return (TSpec) this;
		}
	}
}
