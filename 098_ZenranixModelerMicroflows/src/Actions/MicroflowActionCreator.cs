/*
 * Adapts a typed creator to the untyped IMicroflowActionCreator. The untyped CreateAction casts
 * the object to TDocumentType and hands it to the typed overload.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
    public abstract class MicroflowActionCreator<TDocumentType, TActionType> : IMicroflowActionCreator
        where TActionType : MicroflowAction
    {
        public abstract TActionType CreateAction(ActionActivity container, TDocumentType obj);

        public virtual bool CanCreate(MicroflowBase microflowBase, object obj, object selection)
        {
            // Requires an exact runtime type match, so a subclass of TDocumentType is refused
            // unless this method is overridden.
            return obj.GetType() == typeof(TDocumentType);
        }

        public MicroflowAction CreateAction(ActionActivity container, object obj)
        {
            return this.CreateAction(container, (TDocumentType)obj);
        }
    }
}
