/*
 * Shows a dialog or property-grid form for editing one attribute: its name, documentation, type
 * and default or calculated value. The constructor keeps one StoredValue and one CalculatedValue
 * for the whole session. Element.Value is switched between these two instances, so values typed
 * for the mode not in use are kept. Which value controls appear depends on reference checks
 * against the two instances, and changing the type can force the stored one back. The edited name
 * is held apart from the attribute and applied only in OnOKPressed, after a rename check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Binds controls to the attribute (Element). Local and remote attributes get different
    /// layouts, and isPropertyGrid changes how the value mode is chosen.
    /// </summary>
    public class AttributeForm : DocumentObjectForm<Attr>
    {
        private readonly bool isNew;
        private readonly bool isPropertyGrid;
        /// <summary>
        /// Holds the name being edited, so the attribute is renamed only once, when OK is pressed,
        /// not on every keystroke.
        /// </summary>
        private string uiName;
        /// <summary>
        /// Either the attribute's existing StoredValue or a new one holding the type's default
        /// default value. Element.Value is compared to this instance by reference to decide which
        /// controls to show.
        /// </summary>
        private readonly StoredValue storedValue;
        /// <summary>
        /// Either the attribute's existing CalculatedValue or a new one with no microflow. It is
        /// only attached to the attribute when the user picks calculated mode or, in the property
        /// grid, picks a microflow.
        /// </summary>
        private readonly CalculatedValue calculatedValue;
        private readonly AttributeTypeFormPart attributeTypeFormPart;

        public AttributeForm(
            Attr attr,
            bool isNew,
            bool isPropertyGrid
        ) :
            base(attr)
        {
            this.isNew = isNew;
            this.isPropertyGrid = isPropertyGrid;
            this.uiName = attr.Name;
            this.storedValue = (attr.Value as StoredValue) ?? new StoredValue(attr, attr.Type.GetDefaultDefaultValue());
            this.calculatedValue = (attr.Value as CalculatedValue) ?? new CalculatedValue(attr, null);
            this.attributeTypeFormPart = new AttributeTypeFormPart(attr);
            // Subscribed before any controls are built, so every type change made in the type part
            // goes through the calculated-value check below.
            this.attributeTypeFormPart.TypeChanged += this.AttributeTypeFormPartOnTypeChanged;
        }

        /// <summary>
        /// If the new type cannot be calculated, the attribute goes back to the retained stored
        /// value, so a calculated value never stays on an unsupported type.
        /// </summary>
        private void AttributeTypeFormPartOnTypeChanged()
        {
            if (!CalculatedValue.SupportsType(Element.Type))
            {
                Element.Value = this.storedValue;
            }
        }

        public override string Title
        {
            get
            {
                if (!this.isNew)
                {
                    return "Edit Attribute";
                }

                return "Add Attribute";
            }
        }

        public override string HelpPageName =>
            Element.IsRemote
                ? "external-entities#attributes"
                : Element.GetHelpPageName();

        /// <summary>
        /// When neither the attribute nor its documentation can be edited, the form offers only a
        /// Close button instead of the base buttons.
        /// </summary>
        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            if (!Element.Capabilities.CanEdit && !Element.Capabilities.CanEditDocumentation)
            {
                return ObjectUtil.Singleton(new CloseButton("Close", true, false, false));
            }

            return base.GetButtons(form);
        }

        public override void CollectControls(
            IGroup grp,
            IUIFrameworkForm uiForm
        )
        {
            // Remote attributes get a tabbed layout with no value section, and local attributes
            // get stacked group boxes.
            if (Element.IsRemote)
            {
                CollectRemoteAttributeControls(grp);
                return;
            }

            CollectLocalAttributeControls(grp);
        }

        private void CollectLocalAttributeControls(IGroup grp)
        {
            var common = grp.AddGroupBox("Common");
            // Bound to uiName rather than Element.Name. OnOKPressed applies the change.
            common.AddTextBox(
                    "Name",
                    required: true
                ).Get(() => uiName)
                .Set(v => uiName = v)
                .Editable(Element.Capabilities.CanEditName)
                .MakeDefaultProperty();

            common.AddMultilineTextBox(
                    "Documentation",
                    5
                ).Get(() => Element.Documentation)
                .Set(v => Element.Documentation = v)
                .Editable(Element.Capabilities.CanEditDocumentation);

            attributeTypeFormPart.CollectControls(grp.AddGroupBox("Type"));
            CollectValueControls(grp.AddGroupBox("Value"));
        }

        /// <summary>
        /// Builds a General tab (name, original name, a read-only summary and type) and a separate
        /// Documentation tab.
        /// </summary>
        private void CollectRemoteAttributeControls(IGroup grp)
        {
            var tabs = grp.AddTabControl();

            var generalTab = tabs.AddTabPage("General", true);
            var generalGroup = generalTab.AddGroupBox("General");
            generalGroup.AddTextBox(
                    "Name",
                    required: true
                ).Get(() => uiName)
                .Set(v => uiName = v)
                .Editable(Element.Capabilities.CanEditName)
                .MakeDefaultProperty();

            generalGroup.AddTextBox(
                "Original name",
                required: true
            ).Get(() => Element.RemoteName);

            generalGroup.AddMultilineTextBox(
                    "Summary",
                    4
                ).Get(GetRemoteAttributeSummary)
                .Editable(false);

            attributeTypeFormPart.CollectControls(generalTab.AddGroupBox("Type"));

            tabs.AddTabPage("Documentation").AddMultilineTextBox(
                    "Documentation"
                ).Get(() => Element.Documentation)
                .Set(v => Element.Documentation = v)
                .ShowLabel(false)
                .Editable(Element.Capabilities.CanEditDocumentation);
        }

        /// <summary>
        /// Mapped values get no value controls at all. In the dialog, a Calculated/Stored radio
        /// pair comes first, and then each value kind adds its own controls.
        /// </summary>
        private void CollectValueControls(IGroup properties)
        {
            if (Element.Value is MappedValue)
            {
                return;
            }

            if (!isPropertyGrid)
            {
                IEnumerable<bool> disabledItems;
                // For types CalculatedValue does not support, true is passed as a disabled value.
                // True is what the getter below returns for a calculated value.
                if (!CalculatedValue.SupportsType(Element.Type))
                {
                    var disabledStored = ObjectUtil.Singleton(true);
                    disabledItems = disabledStored;
                }
                else
                {
                    disabledItems = Enumerable.Empty<bool>();
                }

                // The setter swaps Element.Value between the two retained instances, so switching
                // modes back and forth loses no input.
                properties.AddRadioButtonsBool("Value", "Calculated", "Stored", disabledValues: disabledItems)
                    .Get(() => Element.Value is CalculatedValue)
                    .Set(v => Element.Value = !v ? this.storedValue : this.calculatedValue)
                    .Editable(Element.Capabilities.CanEdit);
            }

            // Both are called every time. Each returns early when its instance is not the current
            // one, except that calculated controls always appear in the property grid.
            CollectStoredValueControls(properties);
            CollectCalculatedValueControls(properties);
        }

        /// <summary>
        /// Picks one default-value editor by attribute type, in the order Boolean, DateTime,
        /// Enumeration, String, then numeric or hashed string. Any other type gets no editor.
        /// </summary>
        private void CollectStoredValueControls(IGroup properties)
        {
            if (Element.Value != this.storedValue)
            {
                return;
            }

            if (Element.Type is BooleanAttributeType)
            {
                // Booleans are stored as the strings "true" and "false". Any other stored text,
                // such as an empty string, reads as False.
                properties.AddRadioButtonsBool("Default value", "True", "False")
                    .Get(() => this.storedValue.DefaultValue == "true")
                    .Set(b => this.storedValue.DefaultValue = b
                        ? "true"
                        : "false")
                    .Editable(Element.Capabilities.CanEdit);
                return;
            }

            if (Element.Type is DateTimeAttributeType)
            {
                // Offers either an empty entry or the current-date-time token. Only this editor is
                // checked with ValidateDefaultValue.
                var predefinedValues = new List<string> { "", RuntimeTokens.CURRENT_DATE_TIME_TOKEN_EXPRESSION };
                properties.AddComboBoxString("Default value", predefinedValues)
                    .Get(() => this.storedValue.DefaultValue)
                    .Set(v => this.storedValue.DefaultValue = v)
                    .Validate(this.ValidateDefaultValue)
                    .Editable(Element.Capabilities.CanEdit);
                return;
            }

            if (Element.Type is EnumerationAttributeType et)
            {
                // The empty key comes first so "no default" can be chosen. Enumeration values are
                // keyed by ToString, shown by Name, and duplicate keys are skipped. If the
                // enumeration cannot be resolved, only the empty entry remains.
                var keyValues = new KeyValueList<string>
                    { { "", "" } };
                var enumeration = Element.GetProject().Resolve(et.EnumerationId);
                if (enumeration != null)
                {
                    foreach (var value in enumeration.Values)
                    {
                        if (!keyValues.Keys.Contains(value.ToString()))
                        {
                            keyValues.Add(value.ToString(), value.Name);
                        }
                    }
                }

                properties.AddComboBox("Default value", keyValues.Values, keyValues.FindKey)
                    .Get(() => this.storedValue.DefaultValue)
                    .Set(v => this.storedValue.DefaultValue = v)
                    .Editable(Element.Capabilities.CanEdit && keyValues.Count > 0);
                return;
            }

            if (Element.Type is StringAttributeType st)
            {
                // Passes the string type's Length along with a four-line box.
                properties.AddMultilineTextBox("Default value", 4, st.Length)
                    .Get(() => this.storedValue.DefaultValue)
                    .Set(v => this.storedValue.DefaultValue = v)
                    .Editable(Element.Capabilities.CanEdit);
                return;
            }

            if (Element.Type is NumericAttributeTypeBase ||
                Element.Type is HashedStringAttributeType)
            {
                properties.AddTextBox("Default value")
                    .Get(() => this.storedValue.DefaultValue)
                    .Set(v => this.storedValue.DefaultValue = v)
                    .Editable(Element.Capabilities.CanEdit);
            }
        }

        /// <summary>
        /// Asks the attribute type whether the stored text is a valid value. It returns null,
        /// meaning no message, on success, and otherwise an error built from the check result.
        /// </summary>
        private Validation ValidateDefaultValue()
        {
            var result = Element.Type.CheckValue(this.storedValue.DefaultValue);
            return result.Successful
                ? null
                : Validation.FromResult(ValidationType.Error, result);
        }

        /// <summary>
        /// In the dialog these controls appear only in calculated mode. In the property grid the
        /// microflow selector is always shown, because picking a microflow is what switches to
        /// calculated mode there.
        /// </summary>
        private void CollectCalculatedValueControls(IGroup properties)
        {
            var isCalculated = Element.Value == this.calculatedValue;
            if (!isPropertyGrid && !isCalculated)
            {
                return;
            }

            // Pass entity is only shown while calculated, so the property grid hides it until a
            // microflow is chosen.
            if (isCalculated)
            {
                properties.AddRadioButtonsBool("Pass entity", "Yes", "No")
                    .Get(() => this.calculatedValue.PassEntity)
                    .Set(v => this.calculatedValue.PassEntity = v)
                    .Editable(Element.Capabilities.CanEdit);
            }

            if (isPropertyGrid)
            {
                properties.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(
                        Element,
                        "Microflow",
                        SelectMicroflow
                    ).Get(() => this.calculatedValue.MicroflowId)
                    .Set(v => {
                        this.calculatedValue.MicroflowId = v;
                        // Choosing a microflow makes the value calculated, and clearing it reverts
                        // to the kept stored value.
                        Element.Value = v != null ? this.calculatedValue : this.storedValue;
                    })
                    .Editable(Element.Capabilities.CanEdit);
                return;
            }

            // In the dialog the mode comes from the radio buttons, so setting the microflow does
            // not change Element.Value. An empty selection is caught by ValidateMicroflow.
            properties.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(
                    Element,
                    "Microflow",
                    SelectMicroflow
                ).Get(() => this.calculatedValue.MicroflowId)
                .Set(v => this.calculatedValue.MicroflowId = v)
                .Validate(this.ValidateMicroflow)
                .Editable(Element.Capabilities.CanEdit);
        }

        /// <summary>
        /// Gives the selector the parameters and return type that the calculated value expects,
        /// along with the current microflow, limited to user modules.
        /// </summary>
        private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow currentMicroflow)
        {
            return CommonSelectors.SelectMicroflow(
                Element,
                currentMicroflow,
                this.calculatedValue.GetParameters(),
                this.calculatedValue.GetReturnType(),
                ModuleCategory.User
            );
        }

        /// <summary>
        /// Reports an error only when calculated mode is active with no microflow chosen. An unset
        /// microflow on the retained but unused calculated value is ignored.
        /// </summary>
        private Validation ValidateMicroflow()
        {
            if (Element.Value == this.calculatedValue &&
                calculatedValue.MicroflowId == null)
            {
                return Validation.FromString(
                    ValidationType.Error,
                    "Please select a microflow."
                );
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string when the container's source is not a RemoteEntitySource. It
        /// returns null when no schema attribute has the attribute's current name, or when that one
        /// has no documentation.
        /// </summary>
        private string GetRemoteAttributeSummary()
        {
            var source = Element.Container.Source as RemoteEntitySource;
            if (source == null)
            {
                return String.Empty;
            }

            var element = source.SchemaAttributes.FirstOrDefault(x => x.Name == Element.Name);
            if (element == null)
            {
                return null;
            }

            var elementDocumentation = element.Documentation;
            if (elementDocumentation == null)
            {
                return null;
            }

            return elementDocumentation.ToSummary();
        }

        /// <summary>
        /// A fully read-only form closes without changes. Otherwise the rename is checked first,
        /// and a failed check returns false so the form stays open.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (!Element.Capabilities.CanEdit && !Element.Capabilities.CanEditDocumentation)
            {
                return true;
            }

            // Surrounding spaces are dropped, so " Price " is checked and applied as "Price".
            string newName = uiName.Trim();
            if (!Element.ObsoleteRename(ActionMode.Check, newName))
            {
                return false;
            }

            // A new attribute simply gets its name assigned, while an existing one goes through
            // ObsoleteRename with ActionMode.Do.
            if (isNew)
            {
                Element.Name = newName;
            }
            else
            {
                Element.ObsoleteRename(ActionMode.Do, newName);
            }
            return base.OnOKPressed();
        }
    }
}
