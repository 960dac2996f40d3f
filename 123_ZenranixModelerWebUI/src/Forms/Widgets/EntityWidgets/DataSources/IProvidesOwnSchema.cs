using System.Collections.Generic;
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
	/// <summary>
	/// A data source container that reports its own schema instead of having it derived. The tuple
	/// keeps relation paths separate from attribute paths on the root object.
	/// </summary>
	public interface IProvidesOwnSchema : IDataSourceContainer
	{
		/// <summary>
		/// Gets the list of relation paths provided by this data source, and the list of attribute paths on the root object.
		/// </summary>
		(IEnumerable<EntityPath> relationPaths, IEnumerable<AttributePath> attributePaths) CollectSchema();
	}
}
