/*
 * Lets a caller run work through the undo manager by calling the method on the provider itself.
 * Each method passes its arguments unchanged to the matching static UndoManager method and returns
 * that method's result.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// UndoManager's do and just-do, called on the undo manager provider itself (element.JustDo(...)).
    /// </summary>
    public static class UndoManagerProviderExtensions
    {
        public static bool Do(this IUndoManagerProvider provider, LocalizableString actionDescription, [InstantHandle] Action action)
        {
            return UndoManager.Do(provider, actionDescription, action);
        }

        public static void JustDo(this IUndoManagerProvider provider, [InstantHandle] Action action)
        {
            UndoManager.JustDo(provider, action);
        }

        /// <summary>
        /// Returns the value the function produced, as passed back by UndoManager.JustDo.
        /// </summary>
        public static T JustDo<T>(this IUndoManagerProvider provider, [InstantHandle] Func<T> action)
        {
            return UndoManager.JustDo(provider, action);
        }
    }
}
