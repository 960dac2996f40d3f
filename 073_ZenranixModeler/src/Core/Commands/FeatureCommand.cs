/*
 * Base for user-facing commands whose enabled and visible flags come from optional context
 * watchers attached through chained methods. Every attached watcher or listener forwards its
 * changes to one handler. That handler rebuilds a state snapshot and raises StateChanged only when
 * it differs from the last one, starting from a blank state. Execute checks the flags before
 * running the subclass's Call.
 */
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.Commands
{
    public abstract class FeatureCommand : IFeatureCommand
    {
        private ICommandContextWatcher enablementListener;
        private ICommandContextWatcher disablementListener;
        private ICommandContextWatcher hideListener;
        private FeatureCommandState state = FeatureCommandState.Blank;

        public abstract LocalizableString Caption { get; }

        public abstract LocalizableString MenuItemCaption { get; }

        public virtual LocalizableString Tooltip => Caption;
    
        protected abstract void Call(IFeatureCommandContext context);
        
        /// <summary>
        /// With no watchers attached a command is enabled and visible; a matching disable watcher
        /// wins over a matching enable watcher.
        /// </summary>
        public bool Enabled => (enablementListener?.Match ?? true) && !(disablementListener?.Match ?? false);
        public bool Visible => !(hideListener?.Match ?? false);
        
        public virtual bool CanExecute => Enabled && Visible;

        public event System.Action<FeatureCommandState> StateChanged;
        
        /// <summary>
        /// NotifyWhen only triggers state recomputation; it leaves Enabled and Visible untouched.
        /// </summary>
        public FeatureCommand NotifyWhen(ICommandContextWatcher watcher)
        {
            watcher.ContextChanged += OnContextChanged;
            return this;
        }

        public FeatureCommand EnableOn(ICommandContextWatcher watcher)
        {
            enablementListener = watcher;
            watcher.ContextChanged += OnContextChanged;
            return this;
        }

        public FeatureCommand DisableOn(ICommandContextWatcher watcher)
        {
            disablementListener = watcher;
            watcher.ContextChanged += OnContextChanged;
            return this;
        }

        public FeatureCommand HideOn(ICommandContextWatcher watcher)
        {
            hideListener = watcher;
            hideListener.ContextChanged += OnContextChanged;
            return this;
        }

        public FeatureCommand RefreshOn(params ICommandContextListener[] listeners)
        {
            foreach (var listener in listeners)
                listener.ContextChanged += OnContextChanged;
            return this;
        }

        /// <summary>
        /// Forces a recomputation, e.g. to publish the first real state, which differs from the
        /// blank initial one.
        /// </summary>
        public void Refresh()
        {
            OnContextChanged();
        }

        public virtual void Execute(IFeatureCommandContext context)
        {
            AssertCanExecute();
            Call(context);
        }

        protected void AssertCanExecute()
        {
            if (!CanExecute)
                throw new InvalidOperationException("Unable to perform either hidden or inactive command");
        }

        private void OnContextChanged()
        {
            // Caption texts are part of the snapshot, so a caption change with unchanged flags
            // still raises StateChanged.
            FeatureCommandState newState = new FeatureCommandState(Enabled, Visible, Caption, MenuItemCaption, Tooltip);

            // avoid unnecessary state change
            if (state.Equals(newState))
                return;
            state = newState;
            StateChanged?.Invoke(state);
        }
    }
}
