/*
 * Presents a modeler microflow to extensions. Reads go straight to the wrapped object, and each
 * write runs through the running proxy transaction so that it can be undone. Related objects, such
 * as the container and the qualified name, come back as proxies from the shared ProxyCache.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Microflows;
using Zenranix.Modeler.Extension.Model.Projects;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions;
using Zenranix.Modeler.Storage;
using Microflow = Zenranix.Modeler.Microflows.Microflow;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Microflows
{
    internal class MicroflowProxy : IMicroflow, IProxy
    {
        private readonly Microflow original;
        private readonly ProxyCache proxyCache;

        public MicroflowProxy(Microflow original, ProxyCache proxyCache)
        {
            this.original = original;
            this.proxyCache = proxyCache;
        }

        public IAbstractUnit Container => original.Container.ProxyAs<IAbstractUnit>(proxyCache);

        public string Id => original.ID.ToString();

        public string Name
        {
            get => original.Name;
            set
            {
                var originalValue = original.Name;
                // An unchanged name returns early, so nothing is recorded in the transaction.
                if (originalValue == value)
                    return;

                proxyCache.GetRunningTransaction().RunAction(original,
                    () =>
                    {
                        // CheckAndDo validates and renames in one call, and a false result is
                        // raised as an argument error. The undo action renames back to the
                        // captured old name with plain Do.
                        Validate.Argument(original.Rename(ActionMode.CheckAndDo, value, false),
                            "Name is not valid or is not unique");
                    }, () =>
                    {
                        original.Rename(ActionMode.Do, originalValue, false);
                    });
            }
        }

        public bool Excluded
        {
            get => original.Excluded;
            // Change skips equal values. The final true makes both the change and its undo raise a
            // structure-changed event on the project.
            set => proxyCache.GetRunningTransaction().Change(original, original.Excluded, value,
                x => original.Excluded = x, true);
        }

        IStorageObject IProxy.Original => original;

        public IQualifiedName<IMicroflow> QualifiedName => original.Identifier.ProxyId<IMicroflow>(proxyCache);
    }
}
