using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ExtensionLoader
{
    public interface IExtensionMetamodelTypeGenerator
    {
        /// <summary>
        /// Emits one (proxy type, model type) pair for every class of the metamodel.
        /// </summary>
        List<(Type ProxyType, Type Type)> GenerateTypes(ExtensionMetamodel extensionMetamodel);
    }
}
