using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// Base for selectable MxType entries. Its public methods cast to T, so they must only get
    /// values for which IsFor is true, or an InvalidCastException is thrown.
    /// </summary>
    internal abstract class MxTypeView<T> : IMxTypeView<T> where T : MxType
    {
        /// <summary>
        /// Returns the instance of the MxType.
        /// </summary>
        /// <returns>An instance of <typeparamref name="T"/></returns>
        public abstract T Create();

        /// <summary>
        /// Returns the caption of this selectable MxType instance.
        /// </summary>
        /// <value>The caption of this selectable MxType instance.</value>
        public string Caption => MxTypeUtil.GetCaption(typeof (T));

        /// <summary>
        /// Indicates whether the specified <paramref name="type"/> is an instance of the type represented by <typeparamref name="T"/>.
        /// </summary>
        /// <param name="type">The type to check.</param>
        /// <returns><c>true</c> if <paramref name="type"/> is an instance of <typeparamref name="T"/>; otherwise <c>false</c>.</returns>
        public bool IsFor(MxType type)
        {
            return type is T;
        }

        /// <summary>
        /// Indicates whether the specified <paramref name="newValue"/> is completely specified (e.g. all mandatory
        /// fields have been filled).
        /// </summary>
        /// <param name="newValue">A new instance specified by the user. This new instance may be incomplete (e.g. mandatory
        /// fields are not filled). In that case, values from the original value must be copied to the new instance.</param>
        /// <returns></returns>
        public bool IsComplete(MxType newValue)
        {
            return IsCompleteInternal((T) newValue);
        }

        /// <summary>
        /// Indicates whether the specified <paramref name="newValue"/> is completely specified (e.g. all mandatory
        /// fields have been filled).
        /// </summary>
        /// <param name="newValue">A new instance specified by the user. This new instance may be incomplete (e.g. mandatory
        /// fields are not filled). In that case, values from the original value must be copied to the new instance.</param>
        /// <returns></returns>
        protected virtual bool IsCompleteInternal(T newValue)
        {
            // True by default, so types without required references, such as primitives, never
            // open a selector.
            return true;
        }

        /// <summary>
        /// For selectables where the value does not have to be specified directly (such as entity or enumeration which are references
        /// by ID, a popup appears which allow the selection of such an element. In that case, this method is called.
        /// </summary>
        /// <param name="codeAction">The code action that's being edited.</param>
        /// <param name="newValue">The new value entered by the user.</param>
        public void CompleteSelection(ICodeAction codeAction, MxType newValue)
        {
            CompleteSelectionInternal(codeAction, (T) newValue);
        }

        /// <summary>
        /// For selectables where the value does not have to be specified directly (such as entity or enumeration which are references
        /// by ID, a popup appears which allow the selection of such an element. In that case, this method is called.
        /// </summary>
        /// <param name="codeAction">The code action that's being edited.</param>
        /// <param name="newValue">The new value entered by the user.</param>
        protected virtual void CompleteSelectionInternal(ICodeAction codeAction, T newValue)
        {
        }

        /// <summary>
        /// Collects any additional controls that (configure the MxType). E.g. entity or enumeration selectors.
        /// </summary>
        /// <param name="codeAction">The code action that's being edited.</param>
        /// <param name="grp">The group to which the controls should be added.</param>
        public virtual void CollectControls(ICodeAction codeAction, IGroup grp)
        {
        }
    }
}
