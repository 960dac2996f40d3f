/*
 * Abstract form spec whose Title getter throws NotSupportedException on every read.
 */
namespace Zenranix.Modeler.UIFramework
{
    public abstract class DefaultGridSpec : DefaultFormSpec
    {
        public override string Title
        {
            get { throw new System.NotSupportedException(); }
        }
    }
}
