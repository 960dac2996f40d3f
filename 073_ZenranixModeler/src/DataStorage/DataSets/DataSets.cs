/*
 * Declares the data-set model. A data set has a name, a source and parameters. A source is either
 * query-based, with a query that may be null, or column-based, with columns of typed names.
 * Parameters have a name, a data type and a list of constraints. Both the data set and its source
 * expose column-name lists.
 */
#nullable disable
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	public interface IColumnsDataSetSource : IDataSetSource, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement
	{
		/// <summary>
		/// Each column pairs a name with a DataType.
		/// </summary>
		IEnumerable<IDataSetColumn> Columns { get; }
	}

	public interface IDataSet : INamedDocument, IDocument, IDocumentBase, IHasContext, IUndoManagerProvider, IStorageUnit, IStorageObject, IDocumentObject, IHelpPageNameProvider, Zenranix.ModelSDK.Structures.IElement, INamedDocumentObject, INamedObject, IDocumentedObject, IIdentifiable, ICopyable, IDeletable, IRenameableObject
	{
		IDataSetSource Source { get; set; }
		IList<IDataSetParameter> Parameters { get; }
		/// <summary>
		/// The data set and its source both declare GetColumnNames and both return a mutable
		/// List&lt;string&gt;.
		/// </summary>
		List<string> GetColumnNames();
		DataSetIdentifier Identifier { get; }
		/// <summary>
		/// Looks up a parameter by its name string within Parameters.
		/// </summary>
		IDataSetParameter FindParameter(string name);
	}

	public interface IDataSetColumn
	{
		string Name { get; }
		DataType Type { get; }
	}

	[ModelInterface("DataSets", "IDataSetParameter")]
	public interface IDataSetParameter : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, IIdentifiable, INamedObject
	{
		DataSetParameterIdentifier Identifier { get; }
		string Name { get; set; }
		DataType Type { get; set; }
		bool IsObject { get; }
		IList<IDataSetParameterConstraint> Constraints { get; }
		/// <summary>
		/// Takes the DataType the new constraint should apply to and returns an
		/// IDataSetParameterConstraint.
		/// </summary>
		IDataSetParameterConstraint CreateConstraint(DataType dataType);
	}

	[ModelInterface("DataSets", "IDataSetSource")]
	public interface IDataSetSource : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement
	{
		List<string> GetColumnNames();
		/// <summary>
		/// This property is write-only: a source is told its owning data set but cannot report it
		/// back.
		/// </summary>
		IDataSet Container { set; }
	}

	public interface IQueryDataSetSource : IDataSetSource, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement
	{
		/// <summary>
		/// Marked CanBeNull, so callers must check for a null query.
		/// </summary>
		[Zenranix.Common.CanBeNull]
		Zenranix.Modeler.Oql.OqlQuery Query { get; }
	}
}
