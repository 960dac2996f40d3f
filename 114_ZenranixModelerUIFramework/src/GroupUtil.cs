using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.UIFramework {
	/// <summary>
	/// Provides extension methods for creating UI specs.
	/// </summary>
	public static partial class GroupUtil {
		/// <summary>
		/// Sets the editable state of all the children of the <see cref="IGroup">group</see> to the value provided.
		/// </summary>
		/// <param name="grp">The group to set children of.</param>
		/// <param name="editable">Whether these children should be editable in the UI, that is, whether the user can enter information in them.</param>
		/// <returns>The same group, so you can continue calling methods</returns>
		public static IGroup SetChildrenEditable(this IGroup grp, bool editable) {
			// Only children that implement IEditableControl are touched; other elements in the
			// group are skipped. Target.Both reaches the form side and the property-grid side, so
			// both views end up with the same editable state.
			grp.ForEach<IEditableControl>(Target.Both, cs => { cs.Editable = editable; });
			return grp;
		}

		/// <summary>
		/// A null controller is allowed here. AddPropertyGridControl relies on this, because its
		/// spec is targeted at the property grid only and never gets a form editor.
		/// </summary>
		private static EditControllerPropertySpec<T> NewPropertySpec<T>(string name, EditController<T> controller)
			=> new EditControllerPropertySpec<T>(name, controller);

		/// <summary>
		/// Every caller passes its own caption function. AddComboBoxString passes the identity
		/// function, so each string is shown exactly as it is.
		/// </summary>
		private static ChoicePropertySpec<T> NewChoicePropertySpec<T>(string name, ChoiceEditController<T> editController, IEnumerable<T> allowedValues, Func<T, string> getCaption, bool allowTyping)
			=> new ChoicePropertySpec<T>(name, editController, allowedValues, value => getCaption(value), allowTyping);

		/// <summary>
		/// Adds a group box containing other UI elements. Usually, you will want to call <c>Indent</c> on group box's child group to make it look distinctive from other content in this group.
		/// </summary>
		/// <summary>
		/// The group box of this caption in the group, added when the group has none, so that parts share one box.
		/// </summary>
		public static GroupBoxSpec FindOrCreateGroupBox(this IGroup grp, string caption) {
			return grp.Elements.OfType<GroupBoxSpec>().FirstOrDefault(box => box.Caption.OriginalValue == caption) ?? grp.AddGroupBox(caption);
		}

		public static GroupBoxSpec AddGroupBox(this IGroup grp, string caption) {
			Validate.ArgumentNotNull(caption, nameof(caption));
			var groupBoxSpec = new GroupBoxSpec(caption);
			grp.Elements.Add(groupBoxSpec);
			return groupBoxSpec;
		}

		/// <summary>
		/// Adds a container in the UI with a splitter between its two panels. A splitter is a divider that the user can move around. The proportions of the two panels on the left and the right are dynamic.
		/// </summary>
		public static SplitContainerSpec AddSplitContainer(this IGroup grp) {
			var result = new SplitContainerSpec();
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// The same instance that was added to the group is handed back. Fluent calls on the result
		/// therefore configure the element that will actually be rendered.
		/// </summary>
		private static T AddSpec<T>(this IGroup grp, T control) where T : FormElement {
			grp.Elements.Add(control);
			return control;
		}

		/// <summary>
		/// The wrapper is created after the spec has been added, and it refers to that same spec.
		/// Target, Width and Validate called on the result change the element already in the group.
		/// </summary>
		private static TypedControlSpec<T> AddControlSpec<T>(this IGroup grp, PropertySpec<T> control) {
			grp.Elements.Add(control);
			return new TypedControlSpec<T>(control);
		}

		/// <summary>
		/// Adds two controls next to each other, a textbox with the caption specified by <paramref name="name"/>, and a button containing the provided text beside the textbox.
		/// </summary>
		/// <param name="grp">The group to which the controls are to be added. When you add controls to a group, usually you will specify the group as <c>this</c>, unless you want to add controls in a subgroup.</param>
		/// <param name="name">
		/// <para>The name of the control. This will be used, as follows:</para>
		/// <list type="bullet">
		/// <item><description>The name will be displayed as the label of the texbox. If you want to hide the label, call <c>.LabelVisibility(false)</c> on the return value of this method.</description></item>
		/// <item>The name of the control, if in camel case, will be converted to human-readable form, so changing the name of the control will also change the labels.</item>
		/// <item>If you use the value of this textbox in your code, getter and setters on the textbox will be referred by <c>{whatever identifier you specify that is in camel case} + "Getter"</c> and <c>... + "Setter"</c>.</item>
		/// </list>
		/// </param>
		/// <param name="buttonCaption">
		/// The text to be displayed on the button.
		/// </param>
		/// <param name="buttonAction">
		/// The action to be performed when the button is clicked.
		/// </param>
		/// <param name="isButtonEnabled">Whether the button will be enabled when the form is first displayed. By default, it is enabled.</param>
		/// <param name="readOnly">Whether the textbox stays read-only even when the value has a setter.</param>
		public static TypedControlSpec<string> AddTextBoxAndButton(this IGroup grp, string name, string buttonCaption, Action buttonAction, bool isButtonEnabled = true, bool readOnly = false) {
			// Both strings are checked before anything is built. A bad argument fails here, at the
			// call site, and no half-configured element is left in the group.
			Validate.StringArgument(name, nameof(name));
			Validate.StringArgument(buttonCaption, nameof(buttonCaption));
			Validate.ArgumentNotNull(buttonAction, nameof(buttonAction));
			return grp.AddControlSpec(new TextBoxAndButtonSpec(name, buttonCaption, buttonAction, isButtonEnabled, true, readOnly));
		}

		/// <summary>
		/// Adds a textbox for editing any value that can be converted to a string by the TypeConverter defined in TypeConvertersProvider.
		/// </summary>
		/// <param name="name">The caption of the textbox.</param>
		public static TypedControlSpec<T> AddPropertyGridControl<T>(this IGroup grp, string name) {
			Validate.StringArgument(name, nameof(name));
			// The property-grid variant passes no edit controller, so it has no form editor of its
			// own. It is valid only because Target(Target.ToolWindow) keeps it out of the form.
			return grp.AddControlSpec(NewPropertySpec<T>(name, null)).Target(Target.ToolWindow);
		}
		/// <summary>
		/// Adds a textbox for editing any value that can be converted to a string by the TypeConverter defined in TypeConvertersProvider.
		/// 
		/// The value is shown in PropertyGrid as the result of applying toCaption.GetCaption() to it, but the value as a whole will be shown in the textbox and can be edited there.
		/// 
		/// In practice, allowedValues are displayed in a dropdown menu, so this function is only useful for the advanced usage of TypeConvertersProvider.
		/// </summary>
		/// <param name="name">The caption of the textbox.</param>
		/// <param name="editController">Use <c>ComboBoxFormEditController</c> to (further) restrict user input to predefined values.</param>
		public static TypedControlSpec<T> AddFormControl<T>(this IGroup grp, string name, NormalEditController<T> editController) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(editController, nameof(editController));
			// This is the form-only counterpart of AddPropertyGridControl, so the editController
			// is required here.
			return grp.AddControlSpec(NewPropertySpec<T>(name, editController)).Target(Target.Form);
		}

		/// <summary>
		/// Adds a textbox with a button next to the textbox. The textbox is a readonly textbox which can be used to show a selected something somewhere in the app (such as an entity or microflow). The button is used to open a dialog from which such a selection can be made. After the dialog returns the selected value, the textbox may show some completely different caption depending on how it was selected (ie. as a fully qualified name).
		/// </summary>
		/// <param name="grp">The group to which the controls are to be added. When you add controls to a group, usually you will specify the group as this, unless you want to add controls in a subgroup.</param>
		/// <param name="name">
		/// <para>The name of the control. This will be used, as follows:</para>
		/// <list type="bullet">
		///   <item><description>The name will be displayed as the label of the texbox. If you want to hide the label, call <c>.LabelVisibility(false)</c> on the return value of this method.</description></item>
		///   <item><description>The name of the control, if in camel case, will be converted to human-readable form, so changing the name of the control will also change the labels.</description></item>
		///   <item><description>If you use the value of this textbox in your code, getter and setters on the textbox will be referred by <c>{whatever identifier you specify that is in camel case} + "Getter"</c> and <c>... + "Setter"</c>.</description></item>
		/// </list>
		/// </param>
		/// <param name="buttonAction">The action to be performed when the button is clicked.</param>
		public static TypedControlSpec<string> AddTextBoxAndButtonSelector(this IGroup grp, string name, Action buttonAction) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(buttonAction, nameof(buttonAction));
			// The selector is reused as a plain button. The callback ignores the current text,
			// runs buttonAction, and returns an Option holding an empty string.
			return grp.AddSelector<string>(name, str => {
				buttonAction();
				return SelectorResult.New("");
			}).Set(v => { });
		}

		/// <summary>
		/// Adds a <see cref="System.Windows.Forms.ComboBox"/> with the specified values to the UI, and registers them with the provided <see cref="ChoiceEditController{T}"/>. The user can select a value from the combo box, which will make it the <see cref="ChoiceEditController{T}.Selected">selected value of the controller</see>.
		/// </summary>
		/// <param name="name">The name of the control. This will be used, as follows:</param>
		/// <list type="bullet">
		///   <item><description>The name will be displayed as the label of the combo box. If you want to hide the label, call <c>.LabelVisibility(false)</c> on the return value of this method.</description></item>
		///   <item><description>The name of the control, if in camel case, will be converted to human-readable form, so changing the name of the control will also change the labels.</description></item>
		///   <item><description>If you use the value of this combo box in your code, getter and setters on the combo box will be referred by <c>{whatever identifier you specify that is in camel case} + "Getter"</c> and <c>... + "Setter"</c>.</description></item>
		/// </list>
		/// <param name="allowedValues">The values in the list box.</param>
		/// <param name="getCaption">The optional function to call with each allowed value to get its caption. If not given, the  value will simply be converted to a string with <c>ToString</c>. This is useful for non-enum allowed values, if you want to display something different than the value's <c>ToString()</c> implementation.</param>
		/// <param name="editController">The optional edit controller to use. You would normally use a <c>ComboBoxFormEditController</c> for editing values which have defined validations in the model, as <c>ComboBoxFormEditController</c> shows the values from the model that aren't necessarily in the <c>allowedValues</c> list too.</param>
		public static TypedControlSpec<T> AddChoiceControl<T>(this IGroup grp, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption, ChoiceEditController<T> editController) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(allowedValues, nameof(allowedValues));
			Validate.ArgumentNotNull(getCaption, nameof(getCaption));
			Validate.ArgumentNotNull(editController, nameof(editController));
			// The final false means users can only choose from allowedValues and cannot type their
			// own value. Only AddComboBoxString exposes allowTyping.
			return grp.AddControlSpec(NewChoicePropertySpec(name, editController, allowedValues, getCaption, false));
		}

		/// <summary>
		/// Adds a button to the group.
		/// </summary>
		public static ButtonSpec AddButton(this IGroup grp, string name, Action onClick, int height = 23, Image icon = null) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(onClick, nameof(onClick));
			var result = new ButtonSpec(name, onClick);
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a table in which you can add elements.
		/// </summary>
		public static TableSpec AddTable(this IGroup grp, int minimumHeight = 0) {
			var result = new TableSpec(minimumHeight);
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a group to be laid out in a tab.
		/// </summary>
		[NotNull]
		public static TabControlSpec AddTabControl(this IGroup grp) {
			var result = new TabControlSpec();
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a dropdown menu with the possible values of an enum type.
		/// </summary>
		/// <param name="name">The caption to display above the dropdown menu.</param>
		public static TypedControlSpec<TEnum> AddComboBoxEnum<TEnum>(this IGroup grp, string name)
			=> grp.AddComboBoxEnum(name, EnumUtil.GetValues<TEnum>());

		/// <summary>
		/// Adds a dropdown menu with the specified possible values of an enum type.
		/// </summary>
		/// <param name="name">The caption to display above the dropdown menu.</param>
		public static TypedControlSpec<TEnum> AddComboBoxEnum<TEnum>(this IGroup grp, string name, IList<TEnum> allowedValues) {
			Validate.StringArgument(name, nameof(name));
			// ListArgument is used here, while other helpers use ArgumentNotNull. The caller
			// supplies this list directly.
			Validate.ListArgument(allowedValues, nameof(allowedValues));
			return grp.AddControlSpec(new ChoicePropertySpec<TEnum>(name, new ComboBoxEditController<TEnum>(), allowedValues, value => value.GetCaption(), false));
		}


		/// <summary>
		/// Adds a dropdown menu with the specified possible values of string type.
		/// </summary>
		/// <param name="name">The caption to display above the dropdown menu.</param>
		/// <param name="allowedValues">The strings in the dropdown menu.</param>
		/// <param name="allowTyping">If true, the user can append their own value in the comboBox.</param>
		public static TypedControlSpec<string> AddComboBoxString(this IGroup grp, string name, IEnumerable<string> allowedValues, bool allowTyping = false) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(allowedValues, nameof(allowedValues));
			// Only name and allowedValues are checked. An empty sequence gets past ArgumentNotNull
			// and produces a combo box with no entries.
			return grp.AddControlSpec(NewChoicePropertySpec(name, new ComboBoxEditController<string>(), allowedValues, o => o, allowTyping));
		}

		/// <summary>
		/// Controls whether to display a combobox or radiobuttons.
		/// </summary>
		/// <param name="comboNotRadio">If true, adds a combobox. If false, adds radioButtons instead.</param>
		public static TypedControlSpec<T> AddComboBoxOrRadioButtons<T>(this IGroup grp, bool comboNotRadio, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption)
			=> comboNotRadio
				? grp.AddComboBox(name, allowedValues, getCaption)
				: grp.AddRadioButtons(name, allowedValues, getCaption);

		/// <summary>
		/// Adds a combobox.
		/// </summary>
		public static TypedControlSpec<T> AddComboBox<T>(this IGroup grp, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(allowedValues, nameof(allowedValues));
			Validate.ArgumentNotNull(getCaption, nameof(getCaption));
			return grp.AddControlSpec(NewChoicePropertySpec(name, new ComboBoxEditController<T>(), allowedValues, getCaption, false));
		}

		/// <summary>
		/// Adds a directory picker to the UI.
		/// </summary>
		/// <param name="grp">The group to which the contro should be added.</param>
		/// <param name="name">The caption of the directory picker.</param>
		/// <param name="descriptionInPicker">The description to show to the user when the directory picker is open. Example: <c>"Select folder for VersionControl"</c>.</param>
		/// <param name="initialDirectory">The directory the picker opens in when the property has no value yet.</param>
		public static TypedControlSpec<string> AddDirectoryPicker(this IGroup grp, string name, string descriptionInPicker, string initialDirectory = "") {
			Validate.StringArgument(name, nameof(name));
			Validate.StringArgument(descriptionInPicker, nameof(descriptionInPicker));
			return grp.AddControlSpec(NewPropertySpec(name, new DirectoryPickerEditController(descriptionInPicker, initialDirectory, true)));
		}

		/// <summary>
		/// Adds a grid to the UI.
		/// </summary>
		/// <param name="name">The caption to be given to the grid.</param>
		/// <param name="getObjects">A function to retrieve all items that should be displayed in the control.</param>
		/// <param name="initGrid">
		/// A function to configure the grid control. It should be passed <c>columns => columns.StringCell(o => ...function to get the string for the cell corresponding to o...);</c>. Data that is passed to <c>getObjects</c> (from PropertyGrid or the UIFramework) will be deep-cloned first. A regular data cloner will be used by default, so if your object has any properties that should be cloned a certain way that the default cloner doesn't account for, you can annotate individual properties with the <c>[CustomCopy(typeof(...CustomCopier...))]</c> attribute.
		/// </param>
		/// <param name="height">
		/// <para>The height of the control in pixels. There are some additional considerations for this property:</para>
		/// <list type="bullet">
		///   <item><description>If there's not enough height to display all items, a scrollbar will be added at the right side of the grid.</description></item>
		///   <item><description>If the made-changes indicator is enabled, its space will also be set aside below the grid, ie. it will not overlap the grid.</description></item>
		/// <item><description>If you set UseAddButton to false but add another control below the grid, it will dock below the grid. In that case, you will probably want to set WithoutCustomMargin and HideOpenButton, otherwise the grid will probably appear to have a buggy scrollbar.</description></item>
		/// </list>
		/// </param>
		/// <typeparam name="T">The type of the data in the grid.</typeparam>
		public static GridSpec<T> AddGrid<T>(this IGroup grp, string name, Func<IEnumerable<T>> getObjects, Action<Controls.Grids.IEtoGridConfig<T>> initGrid, int height = 0) where T : class {
			// Only initGrid is checked. name and getObjects go through to GridSpec<T> unchecked,
			// so a null there surfaces later, when the grid is built or filled.
			Validate.ArgumentNotNull(initGrid, nameof(initGrid));
			var result = new GridSpec<T>(name, getObjects, initGrid, height);
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a label displaying clickable text in the UI.
		/// </summary>
		/// <param name="grp">The group to which the control should be added.</param>
		/// <param name="text">The caption of the label.</param>
		/// <param name="onClick">The action to be performed when the label is clicked. Will be executed on the UI thread (it is automatically not off the UI thread).</param>
		public static LinkLabelSpec AddLinkLabel(this IGroup grp, string text, Action onClick) {
			Validate.StringArgument(text, nameof(text));
			Validate.ArgumentNotNull(onClick, nameof(onClick));
			// A link label always starts with zero top padding.
			var result = new LinkLabelSpec(text, onClick);
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a link that runs the action when clicked (the same as AddLinkLabel).
		/// </summary>
		public static LinkLabelSpec AddLink(this IGroup grp, string text, Action onClick) {
			return grp.AddLinkLabel(text, onClick);
		}

		/// <summary>
		/// Adds a link that opens a help page (a page name or a full URL) in the browser.
		/// </summary>
		public static LinkLabelSpec AddHelpPageLink(this IGroup grp, string text, string helpPageNameOrUrl) {
			Validate.StringArgument(helpPageNameOrUrl, nameof(helpPageNameOrUrl));
			return grp.AddLinkLabel(text, () => Utility.DIContainer.ServiceLocator.ObsoleteResolve<Utility.Help.IHelpPageOpener>().OpenHelpPage(helpPageNameOrUrl));
		}

		/// <summary>
		/// Adds a link that opens the address in the browser; onUrlOpened runs after it was opened.
		/// </summary>
		public static LinkLabelSpec AddLink(this IGroup grp, string text, Uri url, Action onUrlOpened = null) {
			Validate.StringArgument(text, nameof(text));
			Validate.ArgumentNotNull(url, nameof(url));
			var result = new LinkLabelSpec(text, url, onUrlOpened);
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a link (clickable) label, and a button next to it. Clicking the button does the same thing as clicking the link label.
		/// The label and the button should have essentially the same action, but the button can be disabled while the label shows different text.</summary>
		/// <param name="grp">The group to which the control should be added.</param>
		/// <param name="name">The caption of the link.</param>
		/// <param name="onClick">The action to be performed when the link is clicked on. Will be executed on the UI thread (it is automatically not off the UI thread.)</param>
		/// <param name="buttonCaption">The caption of the button.</param>
		/// <param name="buttonAction">The action to be performed when the button is clicked on.</param>
		/// <param name="isButtonEnabled">Determines if the button is disabled when the UI is first shown. By default it is enabled.</param>
		public static LinkLabelAndButtonSpec AddLinkLabelAndButton(this IGroup grp, string name, Action onClick, string buttonCaption, Action buttonAction, bool isButtonEnabled = true) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(onClick, nameof(onClick));
			// This validates name again while reporting the error under the buttonCaption
			// parameter name. The buttonCaption value itself is not checked on this line.
			Validate.StringArgument(name, nameof(buttonCaption));
			Validate.ArgumentNotNull(buttonAction, nameof(buttonAction));
			var spec = new LinkLabelAndButtonSpec(name, onClick, buttonCaption, buttonAction, isButtonEnabled);
			grp.Elements.Add(spec);
			return spec;
		}

		/// <summary>
		/// Adds a non-editable label that displays some text to the user in the UI.
		/// </summary>
		/// <param name="grp">The group to which the control will be added.</param>
		/// <param name="text">The caption of the label.</param>
		/// <param name="topPadding">Padding (whitespace) which will be added above the label.</param>
		public static LabelSpec AddLabel(this IGroup grp, string text, int topPadding = 0) {
			Validate.StringArgument(text, nameof(text));
			var spec = new LabelSpec(text, topPadding);
			grp.Elements.Add(spec);
			return spec;
		}

		/// <summary>
		/// Adds a label as above. The Eto label holds plain text only, so a text marked as rich text
		/// (its callers pass text that is already decoded to plain text) is shown as it is.
		/// </summary>
		public static LabelSpec AddLabel(this IGroup grp, string text, int topPadding, bool richText) {
			return grp.AddLabel(text, topPadding);
		}

		/// <summary>
		/// Adds a <see href="https://i-msdn.sec.s-msft.com/dynimg/IC144248.PNG">NumericUpDown</see> field to the UI.
		/// </summary>
		/// <param name="grp">The group to which the control will be added.</param>
		/// <param name="name">The caption of the numeric up-down control.</param>
		public static TypedControlSpec<int> AddNumericUpDown(this IGroup grp, string name, int minimum = 1, int maximum = int.MaxValue, int increment = 1) {
			Validate.StringArgument(name, nameof(name));
			// The same bounds go into the controller and into the validator below. The fixed width
			// of 120 pixels does not depend on how large maximum is.
			var controlSpec = grp.AddControlSpec(NewPropertySpec(name, new NumericUpDownInt32EditController(minimum, maximum, increment, true))).Width(120);
			// This check runs on the value read back through the getter, not on what the spinner
			// allows. A backing value outside minimum..maximum becomes a blocking error. For
			// example, with minimum 1 and maximum 10, a value of 0 or 11 is rejected.
			return controlSpec.Validate(() => {
				var value = controlSpec.Property.Getter();
				// The range is inclusive at both ends. With the default maximum of int.MaxValue,
				// the upper test always passes, so only values below minimum fail.
				return (value >= minimum && value <= maximum) ? null : Validation.BlockingError($"Property '{name}' should be greater than or equal to {minimum} and smaller than or equal to {maximum}.");
			});
		}

		/// <summary>
		/// The 64-bit form of AddNumericUpDown: a numeric up-down control for a long value between minimum and maximum.
		/// </summary>
		public static TypedControlSpec<long> AddNumericUpDownLong(this IGroup grp, string name, long minimum = 1, long maximum = long.MaxValue, long increment = 1) {
			Validate.StringArgument(name, nameof(name));
			var controlSpec = grp.AddControlSpec(NewPropertySpec(name, new NumericUpDownInt64EditController(minimum, maximum, increment, true))).Width(120);
			return controlSpec.Validate(() => {
				var value = controlSpec.Property.Getter();
				return (value >= minimum && value <= maximum) ? null : Validation.BlockingError($"Property '{name}' should be greater than or equal to {minimum} and smaller than or equal to {maximum}.");
			});
		}

		/// <summary>
		/// Adds a textbox to the UI.
		/// </summary>
		/// <param name="name">The caption of the textbox.</param>
		/// <param name="readOnly">If true, the text is shown but cannot be edited.</param>
		/// <param name="required">If true, an empty text is a blocking error (a later Validate replaces this check).</param>
		public static TextBoxSpec AddTextBox(this IGroup grp, string name, int? maxLength = null, bool rebuildContentsOnTextChange = true, bool readOnly = false, bool required = false) {
			Validate.StringArgument(name, nameof(name));
			// A single-line text box is always built with 10 passed as the row count and a
			// proportional font. Only AddMultilineTextBox lets callers choose these.
			var spec = grp.AddSpec(new TextBoxSpec(name, maxLength, rebuildContentsOnTextChange));
			if (readOnly)
				spec.Editable(false);
			if (required)
				spec.Validate(() => string.IsNullOrWhiteSpace(spec.Getter?.Invoke()) ? Validation.LegacyBlockingError($"{name} is required.") : null);
			return spec;
		}

		/// <summary>
		/// Adds a textbox that is read-only when isReadOnly is true (the form callers use with a named isReadOnly).
		/// </summary>
		public static TextBoxSpec AddTextBox(this IGroup grp, string name, bool isReadOnly, int? maxLength = null) {
			return grp.AddTextBox(name, maxLength, readOnly: isReadOnly);
		}

		/// <summary>
		/// Adds a multi-line textbox control to the UI.
		/// </summary>
		/// <param name="name">The caption of the textbox.</param>
		/// <param name="numberOfRows">The number of lines to display in the textbox.</param>
		/// <param name="monospaceFont">If true, the textbox will use a font in which all characters are of equal width. Useful for scripts.</param>
		/// <param name="readOnly">If true, the text is shown but cannot be edited.</param>
		public static TextBoxSpec AddMultilineTextBox(this IGroup grp, string name, int numberOfRows, int? maxLength = null, bool monospaceFont = false, bool rebuildContentsOnTextChange = true, bool readOnly = false) {
			Validate.StringArgument(name, nameof(name));
			var spec = grp.AddSpec(new MultilineTextBoxSpec(name, numberOfRows, maxLength, monospaceFont, rebuildContentsOnTextChange));
			if (readOnly)
				spec.Editable(false);
			return spec;
		}

		/// <summary>
		/// Adds a multi-line textbox of the given number of rows (the form callers use with a named rows).
		/// </summary>
		public static TextBoxSpec AddMultilineTextBox(this IGroup grp, string name, int rows) {
			Validate.StringArgument(name, nameof(name));
			return grp.AddSpec(new MultilineTextBoxSpec(name, rows, null, false, true));
		}

		/// <summary>
		/// Adds a multi-line textbox of at least minLines rows; with no row count it fills the available height.
		/// </summary>
		public static TextBoxSpec AddMultilineTextBox(this IGroup grp, string name, int? minLines = null, bool monospaced = false, int? maxLength = null) {
			Validate.StringArgument(name, nameof(name));
			return grp.AddSpec(new MultilineTextBoxSpec(name, minLines, maxLength, monospaced, true));
		}

		/// <summary>
		/// Adds a multi-line textbox that is read-only when isReadOnly is true.
		/// </summary>
		public static TextBoxSpec AddMultilineTextBox(this IGroup grp, string name, int numberOfRows, bool isReadOnly) {
			var spec = grp.AddMultilineTextBox(name, numberOfRows);
			if (isReadOnly)
				spec.Editable(false);
			return spec;
		}

		/// <summary>
		/// Adds a <see href="https://docs.microsoft.com/en-us/dotnet/api/system.windows.forms.progressbar">ProgressBar</see> to the UI.
		/// </summary>
		public static ProgressBarSpec AddProgressBar(this IGroup grp, string name, bool animate) {
			Validate.StringArgument(name, nameof(name));
			// Because the label is hidden, name mostly serves as the property identifier, not as
			// visible text. An animated (indeterminate) bar shows activity without a percentage.
			return grp.AddSpec(new ProgressBarSpec(name, animate)).ShowLabel(false);
		}

		/// <summary>
		/// Adds a textbox to the UI that allows editing text. Characters typed into this textbox will not be visible unless <c>showPassword</c> is set to true.
		/// </summary>
		public static PasswordSpec AddPasswordTextBox(this IGroup grp, string name, bool showPassword = false) {
			Validate.StringArgument(name, nameof(name));
			return grp.AddSpec(new PasswordSpec(name, showPassword));
		}

		/// <summary>
		/// Adds radio buttons for choosing either true or false as an input.
		/// </summary>
		/// <param name="name">The caption for the radio buttons.</param>
		/// <param name="trueCaption">The text to show to the user for the value <c>true</c>.</param>
		/// <param name="falseCaption">The text to show to the user for the value <c>false</c>.</param>
		public static TypedControlSpec<bool> AddRadioButtonsBool(this IGroup grp, string name, string trueCaption = "Yes", string falseCaption = "No", bool renderVertically = false, IEnumerable<bool> disabledValues = null, int extraVerticalSpace = 0) {
			Validate.StringArgument(name, nameof(name));
			// The choices are fixed as true, then false, in that order. trueCaption and
			// falseCaption are not validated, so a null caption reaches the edit controller as it
			// is.
			return grp.AddControlSpec(NewChoicePropertySpec(name, new RadioButtonsEditController<bool>(true, renderVertically, disabledValues, extraVerticalSpace), ListUtil.New(true, false), o => o ? trueCaption : falseCaption, false));
		}

		/// <summary>
		/// Yes/No radio buttons laid out vertically when vertical is true (the form callers use with a named vertical).
		/// </summary>
		public static TypedControlSpec<bool> AddRadioButtonsBool(this IGroup grp, string name, bool vertical, int extraVerticalSpace = 0) {
			return grp.AddRadioButtonsBool(name, renderVertically: vertical, extraVerticalSpace: extraVerticalSpace);
		}

		/// <summary>
		/// Adds UI controls (radio buttons) for all the values of an enum type.
		/// </summary>
		public static TypedControlSpec<TEnum> AddRadioButtonsEnum<TEnum>(this IGroup grp, string name, bool renderVertically = false, IEnumerable<TEnum> disabledValues = null, int extraVerticalSpace = 0) {
			Validate.StringArgument(name, nameof(name));
			// This offers every value from EnumUtil.GetValues<TEnum>(). disabledValues may be
			// null, which the RadioButtonsEditController receives unchanged.
			return grp.AddControlSpec(NewChoicePropertySpec(name, new RadioButtonsEditController<TEnum>(true, renderVertically, disabledValues, extraVerticalSpace), EnumUtil.GetValues<TEnum>(), value => value.GetCaption(), false));
		}

		/// <summary>
		/// Adds UI controls (radio buttons) for all possible options to the group.
		/// </summary>
		public static TypedControlSpec<T> AddRadioButtons<T>(this IGroup grp, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption, bool renderVertically = false, IEnumerable<T> disabledValues = null, int extraVerticalSpace = 0) {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(allowedValues, nameof(allowedValues));
			Validate.ArgumentNotNull(getCaption, nameof(getCaption));
			return grp.AddControlSpec(NewChoicePropertySpec(name, new RadioButtonsEditController<T>(true, renderVertically, disabledValues, extraVerticalSpace), allowedValues, getCaption, false));
		}

		/// <summary>
		/// Radio buttons for the options, laid out vertically when vertical is true (the form callers use with a named vertical).
		/// </summary>
		public static TypedControlSpec<T> AddRadioButtons<T>(this IGroup grp, string name, IEnumerable<T> allowedValues, Func<T, string> getCaption, bool vertical) {
			return grp.AddRadioButtons(name, allowedValues, getCaption, renderVertically: vertical);
		}

		/// <summary>
		/// Allows the user to select an item and open it.
		/// </summary>
		/// <param name="name">A label for the component, to be displayed above it in the UI.</param>
		/// <param name="selectElement">A callback to be called when the user input changes. If the function returns an <see cref="Option{T}">Option</see> that has a non-null value, the user input is changed to that value.</param>
		/// <param name="showElement">A callback to be called when the user wants to show the item.</param>
		public static TypedControlSpec<T> AddSelector<T>(this IGroup grp, string name, Func<T, SelectorResult<T>> selectElement, Action<T> showElement = null) where T : class {
			Validate.StringArgument(name, nameof(name));
			Validate.ArgumentNotNull(selectElement, nameof(selectElement));
			// showElement may be null. SelectorSpec then receives no show callback, and only
			// selection is wired.
			return grp.AddControlSpec(new SelectorSpec<T>(name, selectElement, showElement));
		}

		/// <summary>
		/// Shows a UI control.
		/// </summary>
		/// <typeparam name="TControl">The type of the UI control.</typeparam>
		/// <param name="createControl">A function that is called exactly once for each control created, when the group is initialized. A group may be initialized multiple times in one form session. It is not true that each change in group contents triggers re-creation of the group, in fact, group contents are pretty stable after a group is initialized the first time.</param>
		/// <param name="updateControl">
		/// <para>An action that is called when there are changes to the control, but before Render is recursively called for all other controls.</para>
		/// <para>N.B. Updates are not coordinated between controls at all, except that the handful of properties of <see cref="IBinding">IBinding</see> are observable.</para>
		/// </param>
		/// <param name="commitEdit">An action that is called when Commit is called for all child controls. It is usually defined in order to apply changes in GUI to the back-end object.</param>
		/// <param name="height">If you want to set the height of this control, do so here. Otherwise, it will default to filling up all available space.</param>
		public static CustomControlSpec<TControl> AddUserControl<TControl>(this IGroup grp, Func<TControl> createControl, Action<TControl> updateControl = null, Action<TControl> commitEdit = null, int? height = null) where TControl : class {
			Validate.ArgumentNotNull(createControl, nameof(createControl));
			var customControlSpec = new CustomControlSpec<TControl>(createControl, updateControl, commitEdit);
			// The height is applied only when one is given. Otherwise the spec keeps its default,
			// which the documentation describes as filling the available space.
			if (height != null) {
				customControlSpec.Height(height.Value);
			}
			grp.Elements.Add(customControlSpec);
			return customControlSpec;
		}

		/// <summary>
		/// Adds an on/off toggle switch with the given name.
		/// </summary>
		public static TypedControlSpec<bool> AddToggle(this IGroup grp, string name) {
			Validate.StringArgument(name, nameof(name));
			return grp.AddControlSpec(new ToggleSpec(name));
		}

		/// <summary>
		/// Adds a checkbox to the UI where the user can enter a yes or no value.
		/// </summary>
		/// <param name="name">The caption of the checkbox.</param>
		public static TypedControlSpec<bool> AddCheckBox(this IGroup grp, string name) {
			Validate.StringArgument(name, nameof(name));
			return grp.AddControlSpec(NewPropertySpec(name, new CheckBoxEditController()))
				.ShowLabel(false);
		}

		/// <summary>
		/// Adds an image to the UI. An image can be decorated by drawing an icon over it.
		/// </summary>
		/// <param name="imageScalingFactor">A factor that is multiplied to the height and width of the image to set the size of the displayed image. The labels will be shifted automatically. For example, to render an image that is 25% smaller than its actual size, you can set this to 0.75.</param>
		public static ImageSpec AddImage(this IGroup grp, Eto.Drawing.Image image, float imageScalingFactor = 1) {
			Validate.ArgumentNotNull(image, nameof(image));
			var spec = new ImageSpec(image, (int)(image.Width * imageScalingFactor), (int)(image.Height * imageScalingFactor));
			grp.Elements.Add(spec);
			return spec;
		}

		/// <summary>
		/// Adds a System.Drawing image (converted to an Eto image), scaled like the Eto one above.
		/// </summary>
		public static ImageSpec AddImage(this IGroup grp, System.Drawing.Image image, float imageScalingFactor = 1) {
			Validate.ArgumentNotNull(image, nameof(image));
			return grp.AddImage(Zenranix.Modeler.Theming.ImageConverter.ToEtoImage(image), imageScalingFactor);
		}

		/// <summary>
		/// Adds an image shown at the given size.
		/// </summary>
		public static ImageSpec AddImage(this IGroup grp, Eto.Drawing.Image image, int width, int height) {
			Validate.ArgumentNotNull(image, nameof(image));
			var spec = new ImageSpec(image, width, height);
			grp.Elements.Add(spec);
			return spec;
		}

		/// <summary>
		/// Adds an icon (bitmap after resizing to a 16x16 size) to the UI.
		/// </summary>
		public static IconSpec AddIcon(this IGroup grp, Eto.Drawing.Image image) {
			return grp.AddIcon(image, Theming.IconSize.Normal);
		}

		/// <summary>
		/// Adds an icon shown at the given icon size.
		/// </summary>
		public static IconSpec AddIcon(this IGroup grp, Eto.Drawing.Image image, Theming.IconSize iconSize) {
			Validate.ArgumentNotNull(image, nameof(image));
			var spec = new IconSpec(new Theming.Icon(image, iconSize));
			grp.Elements.Add(spec);
			return spec;
		}

		/// <summary>
		/// Adds an icon that is already sized (e.g. by DefaultSize()) to the UI.
		/// </summary>
		public static IconSpec AddIcon(this IGroup grp, Theming.Icon icon) {
			Validate.ArgumentNotNull(icon, nameof(icon));
			var spec = new IconSpec(icon);
			grp.Elements.Add(spec);
			return spec;
		}

		/// <summary>
		/// Adds a panel to the UI.
		/// </summary>
		public static PanelSpec AddPanel(this IGroup grp) {
			var result = new PanelSpec();
			grp.Elements.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a list of checkboxes to the UI.
		/// </summary>
		/// <param name="name">The caption of the checked list box.</param>
		/// <param name="allItems">The items you would like to give the user the option to pick.</param>
		public static CheckedListBoxSpec<T> AddCheckedListBox<T>(this IGroup grp, string name, IEnumerable<T> allItems) {
			// No arguments are checked here. A null name or allItems goes straight into
			// CheckedListBoxSpec<T>.
			var entry = new CheckedListBoxSpec<T>(name, allItems);
			grp.Elements.Add(entry);
			return entry;
		}

		/// <summary>
		/// Adds a label other than an edit control to the UI that can be filled with all available space.
		/// </summary>
		public static IGroup AddVerticalSpacer(this IGroup grp) {
			var spec = new VerticalSpacerSpec();
			grp.Elements.Add(spec);
			// Unlike the other helpers, this returns the group rather than the new spec. The
			// spacer cannot be configured afterwards, but calls on the group can be chained.
			return grp;
		}

		/// <summary>
		/// Adds a tree of nodes shown in the given columns; its value is the object of the first
		/// selected node.
		/// </summary>
		public static TreeSpec<TElement, TItemViewModel> AddTree<TElement, TItemViewModel>(this IGroup grp, Zenranix.Modeler.Internationalization.LocalizableString name,
			Func<IEnumerable<Controls.Tree.ITreeColumn>> getColumns, Func<IEnumerable<Controls.Tree.INode<TElement>>> getNodes)
			where TElement : class
			where TItemViewModel : Controls.Tree.ITreeItemViewModel, new() {
			return grp.AddSpec(new TreeSpec<TElement, TItemViewModel>(name, getColumns, getNodes));
		}

		/// <summary>
		/// Adds a web view showing the given address.
		/// </summary>
		public static WebViewSpec AddWebView(this IGroup grp, string url, bool allowReload = false, bool allowDevTools = false) {
			return grp.AddSpec(new WebViewSpec(url, allowReload, allowDevTools));
		}

		/// <summary>
		/// Adds a note under a documentation text that GitHub-flavored Markdown syntax is supported, linking to the syntax.
		/// </summary>
		public static LinkLabelSpec AddGfmSyntaxNote(this IGroup grp) {
			return grp.AddLink("GitHub-flavored Markdown syntax is supported", new Uri("https://github.github.com/gfm/"));
		}

		/// <summary>
		/// Add a line that fills with the all the space in one direction.
		/// </summary>
		public static HorizontalDividerSpec AddHorizontalDivider(this IGroup grp) {
			var result = new HorizontalDividerSpec();
			grp.Elements.Add(result);
			return result;
		}


		/// <summary>
		/// Each element handles Target filtering and recursion into its own children. This loop
		/// only fans the action out over direct elements in the order they were added.
		/// </summary>
		internal static void ForEach<T>(this IGroup grp, Target target, Action<T> action, bool applyParentFirst = true, bool onlyVisibleElements = false) where T : class {
			foreach (FormElement e in grp.Elements) {
				e.ForEach(target, action, applyParentFirst, onlyVisibleElements);
			}
		}
	}
}
