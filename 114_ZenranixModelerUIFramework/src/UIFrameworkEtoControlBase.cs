/*
 * Eto stack layout that shows the framework elements produced by a control spec. Init stores the
 * spec and an optional buttons manager, then builds. Each rebuild collects into a new root group,
 * appends buttons, prunes empty elements, validates, fills this layout and only then disposes the
 * previous group and swaps it in. A refreshing flag drops re-entrant rebuilds, and disposal stops
 * later ones. Commit and focus helpers walk the current group, so Init must run before them.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.UIFramework
{
    internal class UIFrameworkEtoControlBase : StackLayout, IUIFrameworkControlInner
    {
        private IUIFrameworkControlSpec controlSpec;

        [CanBeNull]
        private IFormButtonsManager formButtonsManager;

        /// <summary>
        /// Set for the duration of RebuildContents; a rebuild requested while one is under way is
        /// dropped, not queued.
        /// </summary>
        private bool refreshing;

        /// <summary>
        /// Root group currently displayed; null until the first rebuild, replaced on each later
        /// one.
        /// </summary>
        protected RootGroup currentForm;

        private bool isDisposed;

        public event Action ContentsRefreshed;

        public UIFrameworkEtoControlBase()
        {
            ID = "UIFrameworkControl StackLayout";
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        public bool IsResizable { get; private set; }

        public bool StretchVertically { get; private set; }

        public bool HasDynamicWidth => currentForm?.HasDynamicWidth ?? false;

        /// <summary>
        /// The contents take the height they are given when an element stretches vertically.
        /// </summary>
        public bool HasDynamicHeight => StretchVertically;

        public void Invoke(Action action) => Application.Instance.Invoke(action);

        public System.Threading.Tasks.Task InvokeAsync(Action action) => Application.Instance.InvokeAsync(action);

        public int ControlMargin
        {
            get
            {
                // Scales the spec's margin by the theme factor and truncates toward zero; for
                // example, margin 132 with a factor of 1.1 gives 145.2, returned as 145.
                return (int)(controlSpec.ControlMargin * Zenranix.Modeler.Theming.Styling.ControlMarginScaleFactor);
            }
        }

        public void Init(IUIFrameworkControlSpec _controlSpec, IFormButtonsManager _formButtonsManager)
        {
            Validate.ArgumentNotNull(_controlSpec, "_controlSpec");

            controlSpec = _controlSpec;
            formButtonsManager = _formButtonsManager;
            this.Content = null;
            RebuildContents();
        }

        public void FocusElement(object obj)
        {
        }

        public void CommitEdit()
        {
            currentForm.ForEach(Target.Form, (FormElement p) => p.CommitEtoEdit());
        }

        public void HandleFocus()
        {
            // Focuses the first focusable element found depth-first, then any control that reports
            // itself focused, so such a control ends up with focus instead of the default.
            GetFirstFocusableControl(currentForm.Elements)?.FocusEtoControl?.Focus();

            currentForm.ForEach(Target.Form, (IFocusableControl control) =>
            {
                if (!control.Focused)
                {
                    return;
                }

                control.FocusEtoControl.Focus();
            });
        }

        public virtual bool ValidateProperties()
        {
            return true;
        }

        /// <summary>
        /// Pre-order depth-first search: an element that is itself focusable is returned without
        /// visiting its children; null when nothing in the tree is focusable.
        /// </summary>
        private static IFocusableControl GetFirstFocusableControl(IEnumerable<FormElement> elements)
        {
            foreach (FormElement element in elements)
            {
                if (element is IFocusableControl focusableControl)
                {
                    return focusableControl;
                }
                else
                {
                    IFocusableControl childControl = GetFirstFocusableControl(element.GetChildElements());
                    if (childControl != null)
                    {
                        return childControl;
                    }
                }
            }
            return null;
        }

        public void RebuildContents()
        {
            if (refreshing || isDisposed)
            {
                return;
            }

            refreshing = true;

            SuspendLayout();

            // Built as a new group so the previous form is still available as FillControls' second
            // argument and for disposal afterward.
            var rootGroup = new RootGroup();
            controlSpec.CollectControls(rootGroup, this);

            // Buttons are added after the spec's controls and before empty elements are pruned and
            // the group is validated.
            formButtonsManager?.CollectButtons(rootGroup);
            rootGroup.RemoveEmptyElements();
            rootGroup.Validate(Target.Form);

            ClearValidationResults();

            IsResizable = rootGroup.IsResizable;
            StretchVertically = rootGroup.StretchVertically;
            rootGroup.FillControls(this, currentForm, this);

            // Done after filling, since default buttons are picked from the Eto controls the
            // buttons hold once filled.
            formButtonsManager?.SetDefaultButtons();

            // The previous elements are disposed only after the new ones are filled, then
            // currentForm points at the new group.
            DisposeOldFormElements(currentForm);
            currentForm = rootGroup;

            ResumeLayout();

            this.ContentsRefreshed?.Invoke();

            refreshing = false;
        }

        protected virtual void ClearValidationResults()
        {
        }

        public virtual void ValidateControl(IEditableControl editableControl) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeOldFormElements(currentForm);
            }
            base.Dispose(disposing);
            // Set after base disposal so any later RebuildContents returns immediately.
            isDisposed = true;
        }

        private static void DisposeOldFormElements(IGroup grp)
        {
            if (grp == null)
            {
                return;
            }

            // Disposes each element of the form that implements IDisposable.
            grp.ForEach(Target.Form, (IDisposable element) => element.Dispose());
        }
    }
}
