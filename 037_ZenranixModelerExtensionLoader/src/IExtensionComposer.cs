/*
 * Contract for registering and fetching API instances by type, and for composing extensions, where
 * a composition error comes back as an optional value.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Zenranix.Modeler.Extension.Loader
{
    internal interface IExtensionComposer
    {
        void RegisterApi<TApi>(TApi instance);
        IEnumerable<TExtension> ComposeExtensions<TExtension>(out Option<CompositionException> error);

        TApi GetApi<TApi>();
    }
}
