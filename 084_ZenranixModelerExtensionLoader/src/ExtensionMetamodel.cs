using System.Collections.Generic;
using Zenranix.Modeler.ExtensionLoader.Model;

namespace Zenranix.Modeler.ExtensionLoader
{
    /// <summary>
    /// The classes an extension adds to the model, from which the CLR model and proxy types are
    /// generated.
    /// </summary>
    public class ExtensionMetamodel
    {
        public ExtensionMetamodel(IReadOnlyList<ModelClass> classes)
        {
            Classes = classes;
        }

        public IReadOnlyList<ModelClass> Classes { get; }
    }
}
