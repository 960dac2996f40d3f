using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// Generic implementation of the <see cref="IMicroflowActionProviderBase"/> interface, that can be used to provide custom actions.
    /// </summary>
    public abstract class MicroflowActionProviderBase : IMicroflowActionProviderBase
    {
        private Lazy<IList<IMicroflowActionType>> types;
        private Lazy<IList<IMicroflowActionCategory>> categories;

        /// <summary>
        /// Occurs when the list of available action types changed.
        /// </summary>
        public event Action ActionTypesChanged;

        protected MicroflowActionProviderBase()
        {
            // Factories are only wrapped here, so CreateTypes and CreateCategories run on first
            // access rather than during this constructor.
            Reset();
        }

        /// <summary>
        /// Both lists rebuild on next access. Listeners are not notified; call
        /// RaiseActionTypesChanged afterwards.
        /// </summary>
        protected void Reset()
        {
            types = new Lazy<IList<IMicroflowActionType>>(CreateTypes);
            categories = new Lazy<IList<IMicroflowActionCategory>>(CreateCategories);
        }

        /// <summary>
        /// Gets all available action types.
        /// </summary>
        public IEnumerable<IMicroflowActionType> Types
        {
            // The first read runs CreateTypes; a thrown exception is cached and rethrown until
            // Reset.
            get { return types.Value; }
        }

        /// <summary>
        /// Gets all available action categories.
        /// </summary>
        public IEnumerable<IMicroflowActionCategory> Categories
        {
            get { return categories.Value; }
        }

        protected abstract IList<IMicroflowActionType> CreateTypes();

        protected abstract IList<IMicroflowActionCategory> CreateCategories();

        protected void RaiseActionTypesChanged()
        {
            ActionTypesChanged?.Invoke();
        }
    }
}
