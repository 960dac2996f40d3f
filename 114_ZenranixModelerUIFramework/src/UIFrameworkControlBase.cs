using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
///     The main widget that wraps the UIFramework components.
/// </summary>
class UIFrameworkControlBase : StackLayout, IUIFrameworkControlInner, IUIFrameworkControl
{
    private IUIFrameworkControlSpec controlSpec;
    [CanBeNull]
    private IFormButtonsManager formButtonsManager;
    private readonly UIFrameworkControlInvoker invoker;
    protected RootGroup currentForm;
    private int editorsCount;

    /// <summary>
    /// A counter rather than a flag, so nested begin/end pairs from Invoke and RebuildContents
    /// stack up.
    /// </summary>
    private bool IsEditing => editorsCount > 0;

    public UIFrameworkControlBase()
    {
        invoker = new UIFrameworkControlInvoker();
        ID = "UIFrameworkControl StackLayout";
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        Padding = new Padding(8);
    }

    public bool HasDynamicWidth { get; private set; }

    public bool HasDynamicHeight { get; private set; }

    public bool StretchVertically { get; private set; }

    /// <summary>
    ///     Get the control margin based on the control specifications and the UI size.
    /// </summary>
    public int ControlMargin => (int)(controlSpec.ControlMargin * Zenranix.Modeler.Theming.Styling.ControlMarginScaleFactor);

    public void Init([NotNull] IUIFrameworkControlSpec _controlSpec, IFormButtonsManager _formButtonsManager)
    {
        Validate.ArgumentNotNull(_controlSpec, nameof(_controlSpec));

        controlSpec = _controlSpec;
        formButtonsManager = _formButtonsManager;

        // Trigger disposing of old elements
        Content = null;

        RebuildContents();
    }

    public void FocusElement(object obj)
    {
        FocusUtil.Focus(this, obj);
    }

    /// <summary>
    ///     Go through all activated elements and notify them that the editing is done.
    ///     This will cause edits of the value to be committed.
    ///     Remarks:
    ///     - Used when the form must be updated as a result of an interaction with the form.
    /// </summary>
    public void CommitEdit()
    {
        currentForm.ForEach<FormElement>(Target.Form, p => p.CommitEdit());
    }

    /// <summary>
    ///     Focus on the correct control in the Control.
    /// </summary>
    public void HandleFocus()
    {
        // The first focusable element gets focus first; then any element marked as focused takes
        // it instead, because it is visited later.
        GetFirstFocusableControl(currentForm.Elements)?.FocusControl?.Focus();
        currentForm.ForEach(Target.Form, (IFocusableControl control) =>
        {
            if (control.Focused)
            {
                control.FocusControl.Focus();
            }
        }, true, true);
    }

    /// Gets the top focusable element in the tree or returns null
    /// Searches in the given collection for a focusable element. If none is found, it searches recursively in the children.
    /// If no focusable elements are found, null is returned.
    private static IFocusableControl GetFirstFocusableControl(IEnumerable<FormElement> elements)
    {
        // Tool-window elements are skipped; the search is depth-first in element order.
        foreach (var element in elements.Where(e => e.Target != Target.ToolWindow))
        {
            if (element is IFocusableControl focusableControl)
            {
                return focusableControl;
            }

            var firstFocusableChild = GetFirstFocusableControl(FormElementUtil.GetVisibleChildElements(element));
            if (firstFocusableChild != null)
            {
                return firstFocusableChild;
            }
        }

        return null;
    }

    /// <summary>
    ///     Invoke an action in a lock while in edit mode.
    ///     The action will not invoked while in be edit mode.
    ///     It will be excluded.
    ///     Remarks:
    ///     - Used when the form must be updated as a result of external event.
    /// </summary>
    /// <param name="action"></param>
    public void Invoke(Action action)
    {
        // This lock is needed for invokation to make sure that no cancel operations are occuring.
        BeginEdit();
        invoker.Invoke(() =>
        {
            try
            {
                action();
            }
            finally
            {
                EndEdit();
            }
        });
    }

    public Task InvokeAsync(Action action)
    {
        // This lock is needed for invokation to make sure that no cancel operations are occuring.
        BeginEdit();
        return invoker.InvokeAsync(() =>
        {
            try
            {
                action();
            }
            finally
            {
                EndEdit();
            }
        });
    }

    public virtual bool ValidateProperties()
    {
        return true;
    }

    /// <summary>
    ///     Rebuild content.
    /// </summary>
    public void RebuildContents()
    {
        // Skipped while editing or inside an invoked action, so the form is not rebuilt under the
        // user or during a pending update. Skipped too once disposed.
        if (IsEditing || IsDisposed)
        {
            return;
        }

        BeginEdit();

        SuspendLayout();

        var root = new RootGroup();
        controlSpec.CollectControls(root, this);
        formButtonsManager?.CollectButtons(root);

        // Remove all parents that are not containing any children or fields
        root.RemoveEmptyElements();

        root.Validate(Target.Form);

        ClearValidationResults();

        HasDynamicWidth = root.HasDynamicWidth;
        HasDynamicHeight = root.IsResizable;
        StretchVertically = root.StretchVertically;
        // The previous form is passed in so existing controls can be updated rather than
        // recreated. That is why the old elements are disposed only afterwards, and without
        // disposing their controls.
        root.FillControls(this, currentForm, this);

        formButtonsManager?.SetDefaultButtons();

        DisposeFormElements(false);
        currentForm = root;

        ResumeLayout();
        EndEdit();
    }

    protected virtual void ClearValidationResults()
    {
    }

    public virtual void ValidateControl(IEditableControl editableControl)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            DisposeFormElements(true);
            invoker.Dispose();
        }

        base.Dispose(disposing);
    }

    private void DisposeFormElements(bool disposeControls)
    {
        currentForm?.ForEach<FormElement>(Target.Form, formElement =>
        {
            if (formElement.CachedControl is {} control)
            {
                formElement.DisposeFormElement(control);
            }
        }, false, false);
        if (!disposeControls)
        {
            return;
        }

        // On final disposal the cached controls are disposed as well, after every element has
        // released its control.
        currentForm?.ForEach<FormElement>(Target.Form, formElement => formElement.DisposeControl(formElement.CachedControl), false, false);
    }

    #region Pause / resume events

    private void BeginEdit()
    {
        editorsCount++;
    }

    private void EndEdit()
    {
        // Clamped at zero, so an extra EndEdit cannot leave a negative count that would keep
        // IsEditing wrong.
        editorsCount = Math.Max(0, editorsCount - 1);
    }

    #endregion
}
