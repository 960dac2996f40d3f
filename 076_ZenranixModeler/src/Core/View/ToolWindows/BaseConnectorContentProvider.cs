/*
 * Adapts the untyped connector content provider interface to a typed form: subclasses build a
 * control for TData, and the untyped overload casts incoming data to TData before delegating.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Common;


namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public abstract class BaseConnectorContentProvider<TData> : IConnectorContentProvider where TData : IConnectorData
    {      
        protected abstract Control GetContent(TData data);
        public Type DataType => typeof(TData);
        public virtual bool IsNoDataProvider { get; } = false;

        public Control GetContent(IConnectorData data)
        {
            return GetContent((TData) data);
        }
    }
}
