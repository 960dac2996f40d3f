/*
 * Reports a consistency error on each query-external-database activity when the model lacks the
 * database connector module or the Java actions it needs. The class is exported through MEF for
 * IExecuteDatabaseQueryAction, and the host calls Check once per such action. The model generator
 * is injected through the constructor, and the whole check is handed to
 * TorreTixConsistencyErrorUtils.
 */
using System.ComponentModel.Composition;
using Zenranix.DatabaseConnector.BuildExtension.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.DatabaseConnector.BuildExtension.ConsistencyErrorCheck
{
	/// <summary>
	/// The generic export type lets MEF discover this class as a consistency check for the closed
	/// type IExecuteDatabaseQueryAction.
	/// </summary>
	[Export(typeof(ConsistencyCheckExtension<>))]
	public class TorreTixConsistencyError : ConsistencyCheckExtension<IExecuteDatabaseQueryAction>
	{
		/// <summary>
		/// The presence check itself belongs to the model generator, which is shared with the
		/// utility method.
		/// </summary>
		private readonly IModelGenerator _modelGenerator;

		[ImportingConstructor]
		public TorreTixConsistencyError(IModelGenerator aModelGenerator)
		{
			_modelGenerator = aModelGenerator;
		}

		public override IEnumerable<ConsistencyError> Check(IExecuteDatabaseQueryAction aExecuteDatabaseQueryAction, IModel aModel)
		{
			return TorreTixConsistencyErrorUtils.CheckDatabaseConnectorModuleAndJavaActionPresence(aExecuteDatabaseQueryAction, aModel, _modelGenerator);
		}
	}
}
