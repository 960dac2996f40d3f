/*
 * Describes a change to a property that holds one primitive value.
 */
namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class PrimitiveValuePropertyChange : PropertyChange
    {
        private readonly object newValue;

        public PrimitiveValuePropertyChange(string propertyName, object newValue) : base(propertyName)
        {
            this.newValue = newValue;
        }

        public object NewValue => this.newValue;

        /// <summary>
        /// object.Equals treats two nulls as equal and compares boxed values with their own Equals,
        /// so boxed int 5 equals int 5 but not long 5.
        /// </summary>
        public override bool IsEqual(PropertyChange change) =>
            change is PrimitiveValuePropertyChange mpc &&
            string.Equals(this.PropertyName, mpc.PropertyName) && object.Equals(newValue, mpc.newValue);
    }
}
