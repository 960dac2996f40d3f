/*
 * Offers a type kind with nothing to configure. Create returns the constructor's instance every
 * time, and the inherited defaults treat it as always complete.
 */
namespace Zenranix.Modeler.CodeActions
{
    internal class PrimitiveTypeView<T> : MxTypeView<T> where T : MxType
    {
        private readonly T mxType;

        public PrimitiveTypeView(T mxType)
        {
            this.mxType = mxType;
        }

        public override T Create()
        {
            return mxType;
        }
    }
}
