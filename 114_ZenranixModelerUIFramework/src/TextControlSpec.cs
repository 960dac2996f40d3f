/*
 * Shared base for property specs shown in a text control, generic over the property type.
 * Subclasses create the control and convert values to and from it, while this class ties
 * TextChanged and LostFocus to the model in one of two modes. By default each text change is
 * written at once; after SetWithUndo, typing only marks the undo manager dirty and the value is
 * written when focus leaves. When enabled, a write also starts a one-shot timer that rebuilds the
 * properties control on the UI thread. Each rebuild passes the previous spec to the update, so
 * handlers move from the old spec to the new one.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.UIFramework
{
    public abstract class TextControlSpec<TProperty> : FluentPropertySpec<TProperty, TextControlSpec<TProperty>>
    {
        private readonly bool rebuildContentsOnTextChange;
        /// <summary>
        /// Set to null on disposal, which is why later uses check it for null first.
        /// </summary>
        private System.Timers.Timer rebuildContentsTimer;
        /// <summary>
        /// Set on every create and update, so the timer rebuilds the control this spec currently
        /// lives in.
        /// </summary>
        protected IUIFrameworkControl PropertiesControl { get; set; }

        // It is not possible to undo text that was automatically saved, 
        // even if it happened within a second of the user's action.
        // Keep track of whether we marked the undo manager as dirty manually.
        private bool markedAsDirty;

        protected TextControlSpec(LocalizableString name, bool rebuildContentsOnTextChange) : base(name)
        {
            this.rebuildContentsOnTextChange = rebuildContentsOnTextChange;
            // Fires once per Start; because UpdateText only starts it when it isn't already
            // running, edits within 50 ms share a single rebuild.
            rebuildContentsTimer = new System.Timers.Timer(50) {AutoReset = false};
            rebuildContentsTimer.Elapsed += OnRebuildContentsTimer;
        }

        internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
        {
            PropertiesControl = propertiesControl;
            TextControl textControl = CreateTextControl();
            InitTextControl(textControl);
            return textControl;
        }

        protected abstract TextControl CreateTextControl();

        protected virtual void InitTextControl(TextControl textControl)
        {
            textControl.ID = Name;
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
        {
            PropertiesControl = propertiesControl;
            TextControl textControl = (TextControl)innerControl;
            // Values can sometimes be switched between two controls.
            // Avoid double events on old control.
            if (oldElement is TextControlSpec<TProperty> oldControlSpec)
            {
                // The control may come from the previous spec; removing that spec's handlers stops
                // both specs reacting to the same edit.
                textControl.TextChanged -= oldControlSpec.OnTextChanged;
                textControl.LostFocus -= oldControlSpec.OnLostFocus;
            }
            textControl.TextChanged += OnTextChanged;
            textControl.LostFocus += OnLostFocus;

            // When the control already shows the model value, nothing is written, so caret and
            // selection stay untouched.
            if (!HasSameValueAsModel(textControl))
            {
                // The user is typing in an undo-tracked box, so their text is kept and the manager
                // only marked dirty, instead of overwriting it with the model value.
                if (setValueMode is SetValueMode.OnLostFocus onLostFocus && textControl.HasFocus)
                {
                    MarkAsDirty(onLostFocus.Provider.GetUndoManager(), textControl);
                }
                else
                {
                    SetControlValue(textControl, GetValue());
                }

                if (IsEditable)
                {
                    SelectAll(textControl);
                }
            }

            LocalizableString toolTip = ((PropertySpec<TProperty>)this).ToolTip;
            // Comparing first leaves an unchanged tooltip alone.
            if ((LocalizableString)textControl.ToolTip != toolTip)
            {
                textControl.ToolTip = toolTip;
            }
            SetEditability(textControl, IsEditable);
            textControl.Style = IsEditable ? "TextControlEditableStyle" : "TextControlReadonlyStyle";
        }

        protected override bool InnerEquals(PropertySpec<TProperty> otherPropertySpec)
        {
            // Nothing further to compare at this level; subclasses add their own fields and call
            // this first.
            return true;
        }

        public override TextControlSpec<TProperty> SetWithUndo(IUndoManagerProvider provider, Action<TProperty> setter)
        {
            // Switching mode before the base call means the handlers follow the lost-focus path
            // from now on.
            setValueMode = new SetValueMode.OnLostFocus(provider);
            return base.SetWithUndo(provider, setter);
        }

        /// <summary>
        /// The value is set every time the text changes.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs eventArgs)
        {
            TextControl textControl = (TextControl)sender;
            switch (setValueMode)
            {
                case SetValueMode.OnTextChanged _:
                    UpdateText(textControl);
                    break;
                case SetValueMode.OnLostFocus onLostFocus:
                    // Writing waits for OnLostFocus; here the edit only flags the pending change
                    // with the undo manager.
                    MarkAsDirty(onLostFocus.Provider.GetUndoManager(), textControl);
                    break;
            }
        }

        private bool HasSameValueAsModel(TextControl textControl)
        {
            return ValueEquals(GetValue(), GetControlValue(textControl));
        }

        private void MarkAsDirty(UndoManager undoManager, TextControl textControl)
        {
            // The model might not yet have been updated with the other data that is to be saved at the same time, 
            // so value check is required, e.g. for ConstantTextSpec
            if (!undoManager.IsModified && !HasSameValueAsModel(textControl))
            {
                undoManager.MarkAsDirty();
                markedAsDirty = true;
            }
        }

        /// <summary>
        /// The value is only set when focus is lost.
        /// </summary>
        private void OnLostFocus(object sender, EventArgs e)
        {
            // In text-change mode every edit has already been written, so losing focus has nothing
            // left to do.
            if (!(setValueMode is SetValueMode.OnLostFocus undoSpec))
                return;

            TextControl textControl = (TextControl) sender;
            // Example: type a character and delete it; the manager was marked dirty, the text
            // equals the model again, so it is marked saved and nothing is written.
            if (markedAsDirty && HasSameValueAsModel(textControl))
            {
                // We marked the undo manager manually, but no changes had to be saved.
                markedAsDirty = false;
                undoSpec.Provider.GetUndoManager().MarkAsSaved();
                return;
            }

            // Cleared before the write, so the next edit can mark the manager dirty afresh.
            markedAsDirty = false;
            UpdateText((TextControl)sender);
        }

        private void UpdateText(TextControl textControl)
        {
            if (!HasSameValueAsModel(textControl))
            {
                SetValue(GetControlValue(textControl));

                // Enabled false means the timer is idle, and after disposal the null check skips
                // it.
                if (rebuildContentsOnTextChange && rebuildContentsTimer?.Enabled == false)
                {
                    rebuildContentsTimer.Start();
                }
            }
        }

        private void OnRebuildContentsTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (PropertiesControl != null)
            {
                // Elapsed runs on a thread-pool thread, so the rebuild is passed to the UI thread
                // through Invoke.
                Eto.Forms.Application.Instance.Invoke(PropertiesControl.RebuildContents);
            }
        }

        protected abstract void SetEditability(TextControl textControl, bool isEditable);

        protected abstract bool ValueEquals(TProperty first, TProperty second);

        protected abstract TProperty GetControlValue(TextControl textControl);

        protected abstract void SetControlValue(TextControl textControl, TProperty value);

        protected virtual void SelectAll(TextControl textControl) // virtual to preserve the default behaviour, which is done by TextBox selecting all when it gets the focus
        {
        }

        protected override void DisposeInnerFormElement(Control innerControl)
        {
            TextControl textControl = (TextControl)innerControl;

            if (rebuildContentsTimer != null)
            {
                // Stopped and detached before disposal so a pending tick cannot rebuild a form
                // this spec has left; nulling it makes a second dispose skip this block.
                rebuildContentsTimer.Stop();
                rebuildContentsTimer.Elapsed -= OnRebuildContentsTimer;
                rebuildContentsTimer.Dispose();
                rebuildContentsTimer = null;
            }

            textControl.TextChanged -= OnTextChanged;
            textControl.LostFocus -= OnLostFocus;
            
            base.DisposeInnerFormElement(innerControl);
        }
        
        /// <summary>
        /// Replaced only by SetWithUndo; until then every text change is written immediately.
        /// </summary>
        private SetValueMode setValueMode = new SetValueMode.OnTextChanged();

        /// <summary>
        /// Two variants chosen by pattern matching; only OnLostFocus carries the provider that
        /// yields the undo manager.
        /// </summary>
        private interface SetValueMode
        {
            class OnTextChanged : SetValueMode
            {
            }
            
            class OnLostFocus : SetValueMode
            {
                public OnLostFocus(IUndoManagerProvider provider)
                {
                    Provider = provider;
                }

                internal IUndoManagerProvider Provider { get; }
            }
        }
    }
}
