namespace Zenranix.Modeler.DataStorage.DataSets
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Zenranix.Common;
	using Zenranix.ModelSDK.ModelLoader;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Common.Images;
	using Zenranix.Modeler.TypeSystem;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Gui;
	using Zenranix.Modeler.Projects;

	using Zenranix.Modeler.Controls;
	using Zenranix.Modeler.Core;

	/// <summary>
	/// Interface IDataSetSource
	/// </summary>
	[ModelInterface("DataSets", "IDataSetSource")]
	public partial interface IDataSetSource
		:
			IDocumentObject,
			Zenranix.Modeler.Utility.IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement
	{
		/// <summary>
		/// Gets the column names.
		/// </summary>
		/// <returns>
		/// The column names.
		/// </returns>
		List<string> GetColumnNames();

		/// <summary>
		/// Gets the column types.
		/// </summary>
		/// <returns>
		/// The column types.
		/// </returns>
		IEnumerable<DataType> GetColumnTypes();
	}
}
