/*
 * Builds the modal dialog for defining a message attribute: a name, a description, and a type
 * chosen from the parsed attribute type models, with extra rows for enumeration and string types.
 * The constructor only fills the type list. A subclass must assign `attribute` and then call
 * `Setup`, which builds the layout and wires the events. Name, description and type edits are
 * written straight into the attribute while the dialog is open. OK validates and calls `onFinish`;
 * any other close hands the edited attribute to `onCancel`. Clearing `attribute` to null is how
 * the two exit paths avoid both running.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using System;
using System.Linq;
using Zenranix.BusinessEvents.ZenranixBuildExtension;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    abstract class AttributeDefinitionViewBase
    {
        protected TextBox nameControl = new TextBox { Text = "", ID = "Name" };
        protected TextArea descriptionControl = new TextArea { Text = "", ID = "Desc" };
        protected DropDown typeControl = new DropDown() { ID = "AttType" };
        protected Control owner;
        protected Dialog attributeDefinitionDialog;
        protected Button okButton = new Button { Text = "OK" };
        protected Button cancelButton = new Button { Text = "Cancel" };
        protected IModel model;
        protected IMessageAttribute attribute;
        protected Action onFinish;
        protected Action<IMessageAttribute> onCancel;
        protected AttributeDefinitionController attributeDefinitionController;
        protected IMessage message;

        protected TextBox enumNameControl;
        protected TextBox enumValuesControl;
        protected StackLayout enumRow;
        protected MaxLengthControl maxLengthControl = new MaxLengthControl();
        protected IThemeService ThemeService;

        public abstract string ViewTitle { get; }

        public abstract Control BreakingChangeWarning { get; }

        public abstract int DialogWidth { get; }

        protected AttributeDefinitionViewBase(Control owner, IModel model, Action onFinish, IMessage message, Action<IMessageAttribute> onCancel,
            IBusinessEventService businessEventService, IThemeService themeService, Zenranix.StudioPro.ExtensionsAPI.UI.Services.ISelectorDialogService selectorDialogService, Zenranix.StudioPro.ExtensionsAPI.UI.Services.IMessageBoxService messageBoxService, ICharValidations charValidations, IModelGenerator modelGenerator)
        {
            this.model = model;
            this.owner = owner;
            this.onFinish = onFinish;
            this.onCancel = onCancel;
            this.ThemeService = themeService;
            this.message = message;
            this.attributeDefinitionController = new AttributeDefinitionController(model, businessEventService, selectorDialogService, messageBoxService, charValidations, modelGenerator);
            // Each list item keeps its type model in `Tag`, and the type-change handler reads it
            // back from there.
            foreach (var attributeType in AttributeParsing.GetAllAttribute())
            {
                typeControl.Items.Add(new ListItem { Text = attributeType.DisplayNameBasic, Tag = attributeType });
            }
        }

        /// <summary>
        /// Requires `attribute` to be set already, since every step reads it. Call it once only,
        /// because each call adds another set of event handlers.
        /// </summary>
        protected void Setup()
        {
            nameControl.Text = attribute.AttributeName;
            descriptionControl.Text = attribute.Description;
            // Picks the first item whose display text is a prefix of the attribute type's string
            // form, so an earlier item wins when two display names share a prefix. The selection
            // is made before the change handler is attached, so it does not rebuild the existing
            // type.
            typeControl.SelectedValue = typeControl.Items.FirstOrDefault(i => AttributeParsing.AttributeTypeToString(attribute.AttributeType).StartsWith(i.Text));
            // These must run before `TypeSection` is built below, because that section places
            // `enumRow` and the max-length control, and `enumRow` is still null until this call.
            InitEnumSection();
            InitMaxLength();

            this.attributeDefinitionDialog = new Dialog
            {
                Title = ViewTitle,
                Resizable = true,
                Width = DialogWidth,
                AutoSize = true,
                DefaultButton = okButton,
                AbortButton = cancelButton,
                Style = "WindowDefaultStyle",
                Content = new StackLayout()
                {
                    Items = { CommonSection(), TypeSection(), BreakingChangeWarning, BottomButtons() },
                    Orientation = Orientation.Vertical,
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    Spacing = 8,
                    Padding = new Padding(8),
                },
            };

            this.okButton.Click += (_, _) =>
            {
                FinishAttributeDefinition();
            };
            this.cancelButton.Click += (_, _) => attributeDefinitionDialog.Close();
            // Name and description are copied into the attribute on every keystroke, so a
            // cancelled dialog still hands back the edited attribute through `onCancel`.
            this.nameControl.TextChanged += (sender, _) => attribute.AttributeName = (sender as TextBox).Text;
            this.descriptionControl.TextChanged += (sender, _) => attribute.Description = (sender as TextArea).Text;

            typeControl.SelectedIndexChanged += (sender, _) =>
            {
                AttributeTypeModel newType = (AttributeTypeModel)((sender as DropDown).SelectedValue as ListItem).Tag;
                // Replaces the attribute's type with a fresh instance of the chosen model, so any
                // enumeration or length set on the previous type is dropped.
                attribute.AttributeType = newType.CreateAttributeType(model, null, null);

                if (attribute.AttributeType is IEnumerationAttributeType)
                {
                    enumNameControl.Text = "";
                    enumValuesControl.Text = "";
                    enumRow.Visible = true;
                    OnSelectClick();
                }
                else
                {
                    enumRow.Visible = false;
                }
                // Compares the model's declared type, not the new instance, to decide whether the
                // length row is shown.
                maxLengthControl.Control.Visible = newType.Type == typeof(IStringAttributeType);
            };
            // Fires on every close, including the one made by OK. After OK, `attribute` is already
            // null, so `CancelAttributeDefinition` does nothing.
            this.attributeDefinitionDialog.Closed += (_, _) => CancelAttributeDefinition();
        }

        GroupBox CommonSection()
        {
            // The fixed 180-pixel label width keeps the controls lined up with the type and
            // enumeration rows.
            StackLayout nameRow = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(new Label { Text = "Name", Width = 180 }, false),
                    new StackLayoutItem(nameControl, true),
                },
                Orientation = Orientation.Horizontal,
                Padding = new Padding(6, 6, 6, 6),
            };
            StackLayout descriptionRow = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(new Label { Text = "Description", Width = 180 }, false),
                    new StackLayoutItem(descriptionControl, true),
                },
                Orientation = Orientation.Horizontal,
                Padding = new Padding(6, 6, 6, 6),
            };
            return new GroupBox
            {
                Content = new StackLayout()
                {
                    Items = { nameRow, descriptionRow },
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                },
                Text = "Common",
            };
        }

        GroupBox TypeSection()
        {
            StackLayout typeRow = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(new Label { Text = "Type", Width = 180 }, false),
                    new StackLayoutItem(typeControl, true),
                },
                Orientation = Orientation.Horizontal,
                Padding = new Padding(6, 6, 6, 6),
            };
            return new GroupBox
            {
                Content = new StackLayout()
                {
                    Items = { typeRow, enumRow, maxLengthControl.Control },
                    Orientation = Orientation.Vertical,
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                },
                Text = "Type",
            };
        }

        /// <summary>
        /// If the selector returns false, the displayed name and values are left as they were.
        /// Because the method is async void, the caller does not wait for the selection to finish.
        /// </summary>
        async private void OnSelectClick()
        {
            var result = await attributeDefinitionController.SelectEnum(attribute);
            if (result == false)
            {
                return;
            }

            enumNameControl.Text = GetEnumName();
            enumValuesControl.Text = GetEnumValues();
        }

        string GetEnumName()
        {
            if (!(attribute.AttributeType is IEnumerationAttributeType enumerationAttributeType))
            {
                return "";
            }
            return enumerationAttributeType.Enumeration.Name;
        }

        /// <summary>
        /// Returns an empty string when the type is not an enumeration or its enumeration cannot be
        /// resolved. Otherwise it joins the value names with commas, giving for example "A, B, C"
        /// for three values.
        /// </summary>
        string GetEnumValues()
        {
            if (attribute.AttributeType is IEnumerationAttributeType attributeType && attributeType.Enumeration.Resolve() == null)
            {
                return "";
            }
            if (!(attribute.AttributeType is IEnumerationAttributeType enumerationAttributeType))
            {
                return "";
            }
            return string.Join(", ", enumerationAttributeType.Enumeration.Resolve().GetValues().Select(i => i.Name));
        }

        StackLayout BottomButtons() => new StackLayout
        {
            Items =
            {
                new StackLayoutItem(new Label(), true),
                new StackLayoutItem(okButton, false),
                new StackLayoutItem(cancelButton, false)
            },
            Orientation = Orientation.Horizontal,
            HorizontalContentAlignment = HorizontalAlignment.Right,
            Spacing = 8
        };

        /// <summary>
        /// Valid only after `Setup` has created the dialog. Before that the field is null.
        /// </summary>
        public void ShowDialog()
        {
            this.attributeDefinitionDialog.ShowModal(this.owner);
        }

        private void FinishAttributeDefinition()
        {
            // If validation fails, the method returns early and the dialog stays open for
            // correction.
            bool result = this.attributeDefinitionController.ValidateAttributeName(this.attribute.AttributeName, this.attribute, this.message);
            if (!result)
            {
                return;
            }

            // An enumeration type with no enumeration chosen is refused without a message, and the
            // dialog stays open.
            if (attribute.AttributeType is IEnumerationAttributeType && string.IsNullOrEmpty(enumNameControl.Text))
            {
                return;
            }

            if (attribute.AttributeType is IStringAttributeType actualType)
            {
                // An unlimited length comes back as null and is stored as 0. `InitMaxLength` reads
                // 0 back as unlimited.
                actualType.Length = maxLengthControl.Value.GetValueOrDefault();
            }
            onFinish();
            // Nulling the attribute before closing marks the dialog as finished, so the `Closed`
            // handler skips the cancel callback.
            attribute = null;
            this.attributeDefinitionDialog.Close();
        }

        private void CancelAttributeDefinition()
        {
            // Null means OK already finished the attribute, or cancel already ran. Either way
            // there is nothing to hand back.
            if (attribute == null)
            {
                return;
            }
            onCancel(this.attribute);
            attribute = null;
            this.attributeDefinitionDialog.Close();
        }

        private void InitMaxLength()
        {
            maxLengthControl.Control.Visible = attribute.AttributeType is IStringAttributeType;
            if (attribute.AttributeType is IStringAttributeType stringType)
            {
                // A stored length of 0 is shown as unlimited. Any other value, for example 100,
                // selects Limited with 100 in the stepper.
                maxLengthControl.Value = stringType.Length == 0 ? null : stringType.Length;
            }
        }

        private void InitEnumSection()
        {
            // Both enumeration boxes are read-only. The enumeration can be changed only through
            // the select button, which runs `OnSelectClick`.
            enumNameControl = new TextBox { Text = GetEnumName(), BackgroundColor = this.ThemeService.InputBoxBackgroundColorReadOnly, ShowBorder = true, ReadOnly = true, TextColor = this.ThemeService.DefaultTextColor };
            enumValuesControl = new TextBox { Text = GetEnumValues(), BackgroundColor = this.ThemeService.InputBoxBackgroundColorReadOnly, ShowBorder = true, ReadOnly = true, TextColor = this.ThemeService.DefaultTextColor };

            enumRow = new StackLayout
            {
                Items =
                {
                    new StackLayout()
                    {
                        Items = { AddEditControls.CreateLabelAndControlRowWithSelectButton("Enumeration", enumNameControl, OnSelectClick) },
                        HorizontalContentAlignment = HorizontalAlignment.Stretch,
                        Padding = new Padding(6, 6, 6, 6),
                    },
                    new StackLayout()
                    {
                        Items = { AddEditControls.CreateLabelAndControlRow("Enumeration values", enumValuesControl) },
                        HorizontalContentAlignment = HorizontalAlignment.Stretch,
                        Padding = new Padding(6, 6, 6, 6),
                    },
                },
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Visible = attribute.AttributeType is IEnumerationAttributeType
            };
        }
    }
}
