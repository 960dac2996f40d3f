/*
 * Base for typed rename handlers; the untyped Rename casts with as, so an element that isn't a T
 * reaches the typed overload as null.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
    public abstract class SdkRenameHandler<T> : ISdkRenameHandler where T : class, IDocumentObject
    {
        protected abstract bool Rename(T element, string newName);
        public Type Type => typeof(T);
        public bool Rename(IStorageObject element, string newName) => Rename(element as T, newName);
    }
}
