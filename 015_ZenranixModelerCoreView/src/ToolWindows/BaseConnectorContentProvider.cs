/*
 * Adapts a content builder for one connector data type to the untyped IConnectorContentProvider
 * interface. Each subclass reports that type through DataType and receives its data already cast
 * to it.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public abstract class BaseConnectorContentProvider<TData> : IConnectorContentProvider
        where TData : IConnectorData
    {
        protected abstract Control GetContent(TData data);

        public Type DataType => typeof(TData);

        public virtual bool IsNoDataProvider => false;

        public Control GetContent(IConnectorData data) => this.GetContent((TData)data);
    }

}
