/*
 * Builds simple property-editing forms from a list of property descriptions and writes the edited
 * values back into the model. Each EditPropertyModel carries a label, an editor kind and an
 * initial value, plus callbacks that validate and apply a new value. GenericEditView renders one
 * labeled text row per property and remembers which control belongs to which property. On OK it
 * validates every value and, only if all of them pass, applies them inside one model transaction
 * named after the dialog title. The two-argument constructor skips the dialog, so a caller can
 * embed the rows through GetStackLayoutFromProperties and sync later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Orientation = Eto.Forms.Orientation;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.GenericEditDialog
{
    /// <summary>
    /// Non-generic base so that properties of different value types can share one list; the view
    /// passes values only as object.
    /// </summary>
    public abstract class EditPropertyModel
    {
        public GenericEditType Type { get; }
        public string DisplayName { get; }
        public string Placeholder { get; }
        public object InitialValue { get; } 
        public bool ReadOnly { get; }

        public abstract void SetValue(object newValue);
        public abstract bool CanValidate(object newValue);

        public EditPropertyModel(string displayValue, GenericEditType type, object value, string placeholder = null, bool readOnly = false)
        {
            DisplayName = displayValue;
            InitialValue = value;
            Type = type;
            Placeholder = placeholder;
            ReadOnly = readOnly;
        }
    }

    public class EditPropertyModel<T> : EditPropertyModel
    {
        private readonly Action<T> onSetValue;
        private readonly Func<T, bool> canValidate;

        public EditPropertyModel(string displayValue, GenericEditType type, T value, Action<T> onSetValue,
            string placeholder = null, Func<T, bool> canValidate = null, bool readOnly = false) : base(displayValue, type, value, placeholder, readOnly)
        {
            this.onSetValue = onSetValue;
            this.canValidate = canValidate;
        }

        /// <summary>
        /// The cast to T is inside the try, so a value of the wrong type is also reported as an
        /// InvalidOperationException naming the property.
        /// </summary>
        public override void SetValue(object newValue)

        {
            try
            {
                onSetValue((T)newValue);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException($"Exception occurred while setting property [{DisplayName}]", e);
            }
        }

        public override bool CanValidate(object newValue)
        {
            try
            {
                // A property without a validator accepts any value.
                if (canValidate == null)
                {
                    return true;
                }

                return canValidate((T)newValue);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException($"Exception occured while setting property [{DisplayName}]", e);
            }
        }
    }

    public class GenericEditView
    {
        /// <summary>
        /// Filled by RenderRow, with the property objects themselves as keys. Validation, sync and
        /// SetPropertyValue must therefore receive the same instances that were rendered.
        /// </summary>
        private readonly Dictionary<EditPropertyModel, Control> controls = new Dictionary<EditPropertyModel, Control>();
        private IModel model;
        private IThemeService themeService;

        public GenericEditView(IModel currentApp, IThemeService themeService)
        {
            model = currentApp;
            this.themeService = themeService;
        }

        public GenericEditView(Control owner, string title, IEnumerable<EditPropertyModel> properties, IModel currentApp, IThemeService themeService)
        {
            model = currentApp;
            this.themeService = themeService;

            // RenderRow registers each row's control in controls as the rows are produced, so the
            // OK handler can look them up.
            DialogBuilder.ShowOkCancelDialog(owner, title, properties.Select(RenderRow), () =>
            {
                // All stops at the first property whose value fails validation. Returning false
                // then applies none of the values.
                if (properties.All(i => i.CanValidate(ResolveValueForControl(controls[i]))))
                {
                    SyncProperties(title);
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// The dialog is shown from the constructor, and the returned view still holds the controls
        /// after the dialog closes.
        /// </summary>
        public static GenericEditView ShowModal(Control owner, string title, IEnumerable<EditPropertyModel> properties, IModel currentApp, IThemeService themeService)
        {
            return new GenericEditView(owner, title, properties, currentApp, themeService);
        }

        private Control RenderRow(EditPropertyModel property)
        {
            // Only String and TextArea get an editor. Any other type yields a null control, whose
            // value then resolves to null.
            var control = property.Type switch
            {
                GenericEditType.String => (Control)new TextBox
                {
                    Text = property.InitialValue as string, ID = property.DisplayName,
                    PlaceholderText = property.Placeholder, ReadOnly = property.ReadOnly, BackgroundColor = property.ReadOnly ? themeService.InputBoxBackgroundColorReadOnly : themeService.BackgroundColorCells
                },
                GenericEditType.TextArea => new TextArea
                    {Text = property.InitialValue as string, ID = property.DisplayName, ReadOnly = property.ReadOnly, BackgroundColor = property.ReadOnly ? themeService.InputBoxBackgroundColorReadOnly : themeService.BackgroundColorCells
                },
                _ => null
            };

            // Dictionary.Add throws if the same property is rendered twice on one view, for
            // example through GetStackLayoutFromProperties after the dialog constructor.
            controls.Add(property, control);
            
            // The label has a fixed width of 180 so the editors in stacked rows line up, and the
            // editor stretches to fill the rest of the row.
            return new StackLayout
            {
                Orientation = Orientation.Horizontal, Items =
                    {new StackLayoutItem(new Label {Text = property.DisplayName, Width = 180}), new StackLayoutItem(control, true)}
            };
        }

        /// <summary>
        /// Both editors yield their text; anything else, including a null control, yields null.
        /// </summary>
        private object ResolveValueForControl(Control control)
        {
            return control switch
            {
                TextBox tb => tb.Text,
                TextArea ta => ta.Text,
                _ => null
            };
        }

        /// <summary>
        /// Applies every rendered property in one transaction. Commit is reached only if every
        /// SetValue succeeds, because an exception leaves the using block first.
        /// </summary>
        public void SyncProperties(string transactionName)
        {
            using (var transaction = model.StartTransaction(transactionName))
            {
                foreach (var (property, control) in controls.Select(i => (i.Key, i.Value)))
                {
                    property.SetValue(ResolveValueForControl(control));
                }

                transaction.Commit();
            }
        }
        
        /// <summary>
        /// Changes only the on-screen text, not the property itself. The value must be non-null
        /// because ToString is called, and the property must already be rendered or the dictionary
        /// lookup throws.
        /// </summary>
        public void SetPropertyValue(object value, EditPropertyModel editPropertyModel)
        {
            var control = controls[editPropertyModel];
            switch (control)
            {
                case TextArea ta:
                    ta.Text = value.ToString();
                    break;
                
                case TextBox tb:
                    tb.Text = value.ToString();
                    break;
            }
        }

        /// <summary>
        /// Renders the rows into a padded vertical panel and registers their controls, so
        /// SyncProperties and SetPropertyValue can act on them afterwards.
        /// </summary>
        public StackLayout GetStackLayoutFromProperties(IEnumerable<EditPropertyModel> properties)
        {
            var panel = new StackLayout
            {
                Orientation = Orientation.Vertical,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Padding = new Padding(8),
                Spacing = 8
            };

            foreach (var property in properties)
            {
                panel.Items.Add(RenderRow(property));
            }

            return panel;
        }
        
    }
}
