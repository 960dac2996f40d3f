/*
 * Runs an action on a storage unit together with the action that reverses it.
 */
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions
{
    internal interface IProxyTransaction
    {
        void RunAction(IStorageUnit container, Action doAction, Action undoAction);
    }
}
