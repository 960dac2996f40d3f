/*
 * Describes a change to a property that holds a list of primitive values, kept as objects.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class PrimitiveListPropertyChange : PropertyChange
    {
        private readonly IReadOnlyList<object> newValues;

        public PrimitiveListPropertyChange(string propertyName, IReadOnlyList<object> newValues) :
            base(propertyName)
        {
            this.newValues = newValues;
        }

        public IReadOnlyList<object> NewValues => this.newValues;

        /// <summary>
        /// Compares element by element with default equality, so order matters: [1,2] and [2,1] are
        /// unequal, while boxed values compare by value.
        /// </summary>
        public override bool IsEqual(PropertyChange change) =>
            change is PrimitiveListPropertyChange mpc &&
            string.Equals(this.PropertyName, mpc.PropertyName) && this.newValues.SequenceEqual(mpc.newValues);
    }
}
