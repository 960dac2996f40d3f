/*
 * Shows the properties of the current editor selection in a property grid, with a header label and
 * tooltip naming what is selected. Editor switches and project closing both lead into
 * SetSelectedObject, which moves to the UI thread, takes GetSingle's object and sets the label. It
 * then hands the object to the grid only when it differs from the last one shown. The static
 * GetCustomTypeDescriptor overloads build descriptors whose edits go through SetValue, which wraps
 * each change in an undo transaction with validation and commit hooks. SendKey lets typing
 * elsewhere jump into the editor of the default property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DockControls
{
    public class PropertiesControl : ModelerDockControl
    {
        private readonly IToolWindowManager toolWindowManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
        /// <summary>
        /// Last object handed to the grid, after custom-properties substitution; it is compared by
        /// reference so that a repeat of the same object only updates Enabled and does not reassign
        /// SelectedObject.
        /// </summary>
        private object previousSelection;
        private IContainer components;

        private MxPropertyGrid propertyGrid;
        private Panel pnlSelection;
        private Label lblSelection;
        private ToolTip toolTip;

        public PropertiesControl()
        {
            toolWindowManager = DIContainer.ServiceLocator.Resolve<IToolWindowManager>();
            tabbedEditorManager = DIContainer.ServiceLocator.Resolve<ITabbedEditorManager>();

            InitializeComponent();
            // Subscribing after InitializeComponent matters because the handler writes to
            // propertyGrid and lblSelection, which must already exist.
            tabbedEditorManager.ActiveEditorChanged += OnActiveEditorChanged;
        }

        private void OnActiveEditorChanged(ITabbedEditor tabbedEditor)
        {
            // A null editor gives a null selection, which clears the grid and shows "No selection"
            // while keeping it enabled.
            SetSelectedObject(tabbedEditor?.Selection, true);
        }

        protected override void ProjectClosed(IProject project)
        {
            // Clears the grid and disables it, so nothing from the closed project stays shown or
            // editable.
            SetSelectedObject(null, false);
        }

        public void SetSelectedObject(Selection selection, bool enabled)
        {
            // Calls may come from another thread; the method re-enters itself on the UI thread,
            // and Invoke blocks the caller until that finishes.
            if (InvokeRequired)
            {
                Invoke(new Action(() => SetSelectedObject(selection, enabled)));
                return;
            }

            // There are three cases: no selection at all; a selection where GetSingle yields an
            // object, labelled by type and name; and a selection where it yields null, labelled as
            // several elements.
            var selectedObject = selection?.GetSingle();
            UpdateState(selectedObject, enabled);

            if (selection == null)
                SetLabel("No selection");
            else if (selectedObject != null)
                SetLabel(Description.TypeAndName(selectedObject));
            else
                SetLabel("Multiple elements selected");
        }

        private void SetLabel(string text)
        {
            lblSelection.Text = text;
            toolTip.SetToolTip(lblSelection, text);
        }

        /// <summary>
        /// Receives the raw selected object: the grid gets its custom-properties substitute, but
        /// help visibility is decided on the raw object.
        /// </summary>
        private void UpdateState([CanBeNull]object selection, bool enabled)
        {
            var propertiesObject = GetPropertiesObject(selection);

            // Example: selecting A and then A again with enabled false: the second call sees the
            // same reference and only sets Enabled, leaving SelectedObject as it was.
            if (!ReferenceEquals(propertiesObject, previousSelection))
            {
                if (propertyGrid.Enabled != enabled)
                {
                    // hack to prevent flickering property grid,
                    // since setting Enabled when SelectedObject is non-null causes the selection to get reset.
                    propertyGrid.SelectedObject = null;
                    propertyGrid.Enabled = enabled;
                }

                propertyGrid.SelectedObject = propertiesObject;
                previousSelection = propertiesObject;
            }
            else
            {
                propertyGrid.Enabled = enabled;
            }

            // The description pane is shown only when the raw selected object implements
            // IHelpTextProvider, and this is re-checked on every call.
            propertyGrid.HelpVisible = selection is IHelpTextProvider;
        }

        /// <summary>
        /// An object implementing ICustomPropertiesProvider is replaced by what GetCustomProperties
        /// returns; any other object, including null, passes through unchanged.
        /// </summary>
        private static object GetPropertiesObject(object obj)
        {
            var customProperties = obj as ICustomPropertiesProvider;
            if (customProperties == null)
            {
                return obj;
            }

            return customProperties.GetCustomProperties();
        }

        /// <summary>
        /// Wraps the control spec in a form spec, passing an empty string as the second argument,
        /// and reuses the form-spec overload.
        /// </summary>
        public static ICustomTypeDescriptor GetCustomTypeDescriptor(IUIFrameworkControlSpec spec, IDocumentObject obj)
        {
            return GetCustomTypeDescriptor(new FormSpecFromControlSpec(spec, ""), obj);
        }

        /// <summary>
        /// The setter lambda captures both the document object and this properties object, so
        /// SetValue describes the undo step and calls the commit hooks on the same instance the
        /// grid shows.
        /// </summary>
        public static ICustomTypeDescriptor GetCustomTypeDescriptor(IFormSpec spec, IDocumentObject obj)
        {
            var propertiesObject = new PropertiesObjectFromFormSpec(spec, obj);
            return new PropertiesDescriptor(propertiesObject,
                (c, v) => SetValue(obj, propertiesObject, c, v));
        }

        public static ICustomTypeDescriptor GetCustomTypeDescriptor(IDocumentObjectProperties propertiesObject, IDocumentObject obj)
        {
            return new PropertiesDescriptor(propertiesObject,
                (p, v) => SetValue(obj, propertiesObject, p, v));
        }

        /// <summary>
        /// Example: changing property Caption gives the description "change property 'Caption' of "
        /// followed by the Description.TypeAndName text of the document object.
        /// </summary>
        private static void SetValue(IDocumentObject documentObj, IPropertiesObject propertiesObject,
            IPropertyInfo propertyInfo, object value)
        {
            var describeAction = "change property '" + propertyInfo.PropertyName + "' of " +
                                 Description.TypeAndName(documentObj, true);

            // Starts as success so that, if the lambda never reaches validation, a false
            // transaction result shows no error dialog.
            Result validation = Result.Success();
            // The lambda sets the value, validates it, and reports true only if validation passed
            // and BeforeCommit agreed. AfterCommit runs only when TransactionDo returns true. The
            // error dialog appears only when validation itself failed, so a refusal by
            // BeforeCommit shows nothing here.
            if (UndoManager.TransactionDo(documentObj, describeAction,
                    () =>
                    {
                        propertyInfo.SetValue(value);

                        validation = propertyInfo.Validate();

                        return validation.Successful && propertiesObject.BeforeCommit();
                    }))
            {
                propertiesObject.AfterCommit();
            }
            else if (validation.Failed)
            {
                Dialogs.Error(validation.ErrorMessage);
            }
        }

        public void SendKey(char c)
        {
            var defaultPropertyDisplayName = GetDefaultPropertyDisplayName();
            if (defaultPropertyDisplayName == "")
                return;

            // Besides limiting input to name-like characters, this filter keeps out characters
            // such as + ^ % ~ and braces, which SendKeys would treat as modifiers or key codes.
            if (!char.IsLetterOrDigit(c) && c != ' ' && c != '_')
                return;

            toolWindowManager.SelectPropertiesDock();
            propertyGrid.Focus();
            propertyGrid.SelectGridItem(defaultPropertyDisplayName);
            // Sent after focusing the grid and selecting the row, so the keystroke lands in that
            // property's editor.
            SendKeys.SendWait((c.ToString()));
        }

        /// <summary>
        /// Resolution order: the descriptor's default property display name; otherwise the type's
        /// DefaultPropertyAttribute, looked up as a public instance property, giving its
        /// DisplayName or its code name; otherwise an empty string, which makes SendKey do nothing.
        /// </summary>
        private string GetDefaultPropertyDisplayName()
        {
            if (propertyGrid.SelectedObject == null)
                return "";

            var customTypeDescriptor = propertyGrid.SelectedObject as ICustomTypeDescriptor;
            if (customTypeDescriptor != null)
            {
                var propDescriptor = customTypeDescriptor.GetDefaultProperty();
                if (propDescriptor != null)
                    return propDescriptor.DisplayName;

                return "";
            }

            var modelType = propertyGrid.SelectedObject.GetType();
            var defaultPropertyAttribute = modelType.GetCustomAttributes(typeof(DefaultPropertyAttribute), true)
                                            .Cast<DefaultPropertyAttribute>()
                                            .FirstOrDefault();
            if (defaultPropertyAttribute != null)
            {
                var defaultProperty = modelType.GetProperty(defaultPropertyAttribute.Name,
                    BindingFlags.Public | BindingFlags.Instance);
                if (defaultProperty != null)
                {
                    var displayNameAttributes = (DisplayNameAttribute[])defaultProperty.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                    // Zero or several DisplayNameAttribute instances fall back to the property's
                    // code name.
                    if (displayNameAttributes.Length != 1)
                        return defaultProperty.Name;
                    return displayNameAttributes[0].DisplayName;
                }
            }
            return "";
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            propertyGrid = new MxPropertyGrid();
            pnlSelection = new Panel();
            lblSelection = new Label();
            toolTip = new ToolTip(components);
            pnlSelection.SuspendLayout();
            SuspendLayout();
            //
            // properties
            //
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.Font = new System.Drawing.Font("Segoe UI", 9F);
            propertyGrid.HelpVisible = false;
            propertyGrid.LineColor = Color.FromArgb(244, 247, 252);
            propertyGrid.Location = new System.Drawing.Point(0, 23);
            propertyGrid.Name = "propertyGrid";
            propertyGrid.PropertySort = PropertySort.Categorized;
            propertyGrid.Size = new System.Drawing.Size(150, 127);
            propertyGrid.TabIndex = 1;
            propertyGrid.ToolbarVisible = false;
            propertyGrid.ViewBorderColor = Color.White;
            //
            // pnlSelection
            //
            pnlSelection.BackColor = Theming.ColorScheme.Background.ToolWindow;
            pnlSelection.AutoSize = false;
            pnlSelection.Height = Theming.DpiUtil.DpiAware(28);
            pnlSelection.Controls.Add(lblSelection);
            pnlSelection.Dock = DockStyle.Top;
            pnlSelection.Font = new System.Drawing.Font("Segoe UI", 9F);
            pnlSelection.Location = new System.Drawing.Point(0, 0);
            pnlSelection.Padding = Theming.DpiUtil.DpiAware(new Padding(3, 0, 0, 0));
            pnlSelection.Name = "pnlSelection";
            pnlSelection.TabIndex = 0;
            //
            // lblSelection
            //
            lblSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblSelection.Dock = DockStyle.Fill;
            lblSelection.AutoEllipsis = true;
            lblSelection.AutoSize = false;
            lblSelection.Font = new System.Drawing.Font("Segoe UI", 9F);
            lblSelection.Name = "lblSelection";
            lblSelection.TabIndex = 0;
            lblSelection.TextAlign = ContentAlignment.MiddleLeft;
            lblSelection.Text = "No selection";
            //
            // PropertiesControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(propertyGrid);
            Controls.Add(pnlSelection);
            Font = new System.Drawing.Font("Segoe UI", 9F);
            Name = "PropertiesControl";
            pnlSelection.ResumeLayout(false);
            pnlSelection.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
