/*
 * Builds a JavaScript object argument from named parameters, with an optional nested "$$metadata"
 * object. Values are converted again on every Convert call, for whichever engine is given.
 * Equality compares keys, values and metadata so that cached script calls can spot repeated
 * arguments.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jint.Native.Object;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.JSEngine.Parameters;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.WebUI.JSEngine.Parameters
{
    public class DictionaryParameter : JsParameter, IEnumerable
    {
        public DictionaryParameter() : this(new Dictionary<string, JsParameter>())
        {
        }

        private readonly IDictionary<string, JsParameter> dictionary;
        /// <summary>
        /// Not readonly, because SetMetaData swaps in the dictionary it is given as-is, and later
        /// AddMetaData calls change that same object.
        /// </summary>
        private IDictionary<string, JsParameter> metadata = new Dictionary<string, JsParameter>();

        public DictionaryParameter(IDictionary<string, JsParameter> dictionary)
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Each value converts itself for the same engine, so nested parameters become nested JS
        /// objects.
        /// </summary>
        private ObjectInstance CreateJsObject(Jint.Engine engine, IDictionary<string, JsParameter> dict)
        {
            ObjectInstance function = new Jint.Native.JsObject(engine);
            dict.ForEach(tuple =>
            {
                var (key, value) = tuple;
                function.Set(key, value.Convert(engine), true);
            });
            return function;
        }

        public override Jint.Native.JsValue Convert(Jint.Engine engine)
        {
            var function = CreateJsObject(engine, dictionary);
            // The metadata key is set only when there is metadata, so plain dictionaries convert
            // without it.
            if (metadata.Any())
            {
                function.Set("$$metadata", CreateJsObject(engine, metadata), true);
            }

            return function;
        }

        /// <summary>
        /// Setting an existing key replaces its value, so Add overwrites instead of throwing on a
        /// duplicate.
        /// </summary>
        public JsParameter this[string key]
        {
            get { return dictionary[key]; }
            set { dictionary[key] = value; }
        }

        public void Add(string key, JsParameter value)
        {
            this[key] = value;
        }

        /// <summary>
        /// Implementing IEnumerable together with Add lets callers use collection-initializer
        /// syntax.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return dictionary.GetEnumerator();
        }
    
        /// <summary>
        /// Main keys are compared without regard to order, but metadata is compared as a sequence
        /// of pairs, so its enumeration order matters.
        /// </summary>
        private bool Equals(DictionaryParameter other)
        {
            var keys = dictionary.Keys;
            var otherKeys = other.dictionary.Keys;
            return keys.Count == otherKeys.Count
                   && keys.All(key => otherKeys.Contains(key))
                   && keys.All(key => this[key].Equals(other[key]))
                   && metadata.SequenceEqual(other.metadata);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) {return false;}
            if (ReferenceEquals(this, obj)) {return true;}
            if (obj.GetType() != GetType()) {return false;}
            return Equals((DictionaryParameter) obj);
        }

        public override int GetHashCode()
        {
            // Equal instances always have the same key count, so this hash stays consistent with
            // Equals, though many different dictionaries share it.
            return dictionary.Count;
        }

        public DictionaryParameter SetMetaData(IDictionary<string, JsParameter> dict)
        {
            metadata = dict ?? new Dictionary<string, JsParameter>();
            return this;
        }

        /// <summary>
        /// Both AddMetaData overloads use the metadata dictionary's Add, so on a Dictionary a key
        /// that is already there throws.
        /// </summary>
        public DictionaryParameter AddMetaData(IDictionary<string, JsParameter> dict)
        {
            EnumerableUtil.ForEach(dict, pair => metadata.Add(pair.Key, pair.Value));
            return this;
        }

        public DictionaryParameter AddMetaData(string key, JsParameter value)
        {
            metadata.Add(key, value);
            return this;
        }

    }
}
