/*
 * Document objects that expose their parameter names as plain strings and rename one by its old
 * and new name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public interface IHasParameters : IDocumentObject
    {
        IEnumerable<string> Parameters { get; }

        void RenameParameter(string oldName, string newName);
    }
}
