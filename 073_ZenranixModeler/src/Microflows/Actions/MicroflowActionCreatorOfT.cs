using Zenranix.Modeler.Utility;
using System.Linq;  

namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// Creates microflow actions from objects of type T.
    /// </summary>
    public abstract class MicroflowActionCreator<T> : IMicroflowActionCreator
    {
        /// <returns>Whether this IMicroflowActionCreator can create an action out of an object with the type of T</returns>
        public virtual bool CanCreate(MicroflowBase microflowBase, object obj)
        {
            // The runtime type must match exactly, so subclasses of T are not accepted. A null obj
            // throws here.
            return obj.GetType() == typeof(T);
        }

        /// <returns>A new MicroflowAction from an object with the type of T</returns>
        protected abstract MicroflowAction CreateAction(ActionActivity container, T obj);

        /// <returns>A new MicroflowAction from an object with the type of T</returns>
        public MicroflowAction CreateAction(ActionActivity container, object obj)
        {
            // The cast relies on CanCreate having returned true first; any other object throws
            // InvalidCastException.
            return this.CreateAction(container, (T) obj);
        }
    }
}
