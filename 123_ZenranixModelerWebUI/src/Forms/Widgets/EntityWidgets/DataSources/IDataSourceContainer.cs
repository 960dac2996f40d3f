using System;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	public interface IDataSourceContainer : IDocumentObject, IPageVariableScope
	{
		/// <summary>
		/// Gets the supported data sources.
		/// </summary>
		IEnumerable<Type> GetAllowedDataSources();

		/// <summary>
		/// Gets a value indicating whether the data source is a list.
		/// </summary>
		bool DataSourceIsList { get; }

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		DataSource DataSource { get; set; }

		/// <summary>
		/// Gets a value indicating whether the widget uses Partial objects.
		/// </summary>
		bool UsesPartialObjects { get; }

		/// <summary>
		/// Gets a value indicating whether the user is allowed to use the "Force full objects" setting.
		/// </summary>
		bool AllowForceFullObjects { get; }
	}
}
