/*
 * Builds an Eto control for connector data of a given data type; a flag marks providers that are
 * meant for no data.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [RegisterAll]
    public interface IConnectorContentProvider
    {
        Type DataType { get; }

        bool IsNoDataProvider { get; }

        Control GetContent(IConnectorData data);
    }
}
