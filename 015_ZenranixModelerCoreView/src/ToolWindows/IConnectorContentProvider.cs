using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	/// <summary>
	/// The connector content provider provides content for a certain connector type. It is registered in the
	/// connector as type parameter. This way, different types of connector content can be constructed for the
	/// same connector. Also, different connectors can use the same connector content provider, so they can reuse GUI elements.
	/// </summary>
	[RegisterAll]
	public interface IConnectorContentProvider
	{
		/// <summary>
		/// Connector data type this provider handles.
		/// </summary>
		Type DataType { get; }

		/// <summary>
		/// True when the provider needs no connector data.
		/// </summary>
		bool IsNoDataProvider { get; }

		Control GetContent(IConnectorData data);
	}
}
