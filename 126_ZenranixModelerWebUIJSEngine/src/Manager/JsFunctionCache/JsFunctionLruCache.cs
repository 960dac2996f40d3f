/*
 * Keeps the results of earlier JS function calls, keyed by their parameter lists and ordered from
 * most to least recently used. TryGet scans the list with element-wise equality and moves a hit to
 * the front, while Add puts new entries at the front and trims the tail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.JSEngine.Parameters;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager.JsFunctionCache
{
    internal class JsFunctionLruCache<T>
    {
        private readonly int cacheSize;
        private readonly IList<Tuple<IList<JsParameter>, Result<T>>> list = new List<Tuple<IList<JsParameter>, Result<T>>>();

        public JsFunctionLruCache(int cacheSize)
        {
            this.cacheSize = cacheSize;
        }

        public bool TryGet(IList<JsParameter> parameters, out Result<T> result)
        {
            for (var index = 0; index < list.Count; index++)
            {
                if (list[index].Item1.SequenceEqual(parameters))
                {
                    result = list[index].Item2;
                    if (index == 0)
                    {
                        return true;
                    }
                    // Inserting at the front shifts the found entry to index + 1, so that is the
                    // index removed next.
                    list.Insert(0, list[index]);
                    list.RemoveAt(index + 1);
                    return true;
                }
            }
            result = default(Result<T>);
            return false;
        }

        public void Add(IList<JsParameter> parameters, Result<T> result)
        {
            list.Insert(0, Tuple.Create(parameters, result));
            if (list.Count > cacheSize)
            {
                // Index cacheSize is the last entry: with size 2, adding C to [A, B] gives [C, A,
                // B] and drops B.
                list.RemoveAt(cacheSize);
            }
        }
    }
}
