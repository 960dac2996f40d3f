/*
 * Array-valued JsParameter that holds a list of other parameters and turns them into a Jint array
 * when converted. Add together with IEnumerable lets callers build it with collection-initializer
 * syntax. Equality compares contents, so two arrays with equal elements in the same order are
 * equal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jint;
using Jint.Native;
using Jint.Native.Object;

namespace Zenranix.Modeler.WebUI.JSEngine.Parameters
{
    public class ArrayLikeParameter : JsParameter, IEnumerable
    {
        private readonly List<JsParameter> values;

        /// <summary>
        /// A null source gives an empty array.
        /// </summary>
        public ArrayLikeParameter(IEnumerable<JsParameter> arrayLike = null)
        {
            values = new List<JsParameter>();
            if (arrayLike != null)
                values.AddRange(arrayLike);
        }
        
        public void Add(JsParameter parameter)
        {
            values.Add(parameter);
        }

        public IEnumerator GetEnumerator()
        {
            return values.GetEnumerator();
        }

        public override JsValue Convert(Engine engine)
        {
            // Elements convert recursively with the same engine, so nested parameters become
            // nested JS values.
            var arrayParameter = new JsArray(engine, values.Select(value => value.Convert(engine)).ToArray());
            
            return arrayParameter;
        }

        #region Equality implementation
        
        private bool Equals(ArrayLikeParameter other)
        {
            return values.SequenceEqual(other.values);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so an instance of a subclass is never equal to an
            // instance of this class.
            if (obj.GetType() != GetType()) return false;
            return Equals((ArrayLikeParameter) obj);
        }

        public override int GetHashCode()
        {
            // Folds element hashes as hash*31+h starting from 17, with null elements counting as
            // 0. An empty array hashes to 17, and element order changes the result, matching the
            // ordered SequenceEqual.
            return values.Aggregate(17, (hash, value) => unchecked(hash * 31 + (value != null ? value.GetHashCode() : 0)));
        }

        #endregion
    }
}
