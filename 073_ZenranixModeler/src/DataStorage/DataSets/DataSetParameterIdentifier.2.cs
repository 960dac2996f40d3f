/*
 * Identifies a parameter of a data set by the parent data set's identifier and the parameter name.
 * It can be rebuilt from text.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	[UIName("Data set parameter")]
	public class DataSetParameterIdentifier : IdentifierWithParent<DataSetParameterIdentifier, IDataSetParameter, IDataSet>
	{
		public DataSetParameterIdentifier(Identifier<IDataSet> parentId, string name) : base(parentId, name)
		{
		}

		/// <summary>
		/// The scope for this identifier is the parameter list of the parent data set.
		/// </summary>
		protected override IEnumerable<IDataSetParameter> GetObjectsInSameScope(IDataSet parent)
		{
			return parent.Parameters;
		}

		[FromStorage]
		public new static DataSetParameterIdentifier FromString(string text)
		{
			// Parses the text with the enclosing identifier types given in order, module first and
			// then data set.
			return Identifier.FromString<DataSetParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(DataSetIdentifier));
		}
	}
}
