using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataStorage.DataSets.Constraints
{
	/// <summary>
	/// A data set parameter constraint instance is stored on a <see cref="IDataSetParameter"/>, and is used to add (soft) limitations
	/// to a parameter. Since the model already uses the terms 'parameter constraint' for a type of parameter modification, this class
	/// is never referenced by name, but only as an <see cref="IDataSetParameterConstraint"/> interface or as a
	/// <see cref="DataSetParameterConstraint"/> base class to one of its concrete implementation types.
	/// </summary>
	[ModelClass(nameof(DataSets), nameof(DataSetParameterConstraint))]
	public abstract class DataSetParameterConstraint : DocumentObject<IDataSetParameter>, IDataSetParameterConstraint
	{
		/// <summary>
		/// No checks at this level; subclasses override and call the base.
		/// </summary>
		public virtual void Check(IProblems problems)
		{
		}

		protected DataSetParameterConstraint(IDataSetParameter container) : base(container)
		{
		}
	}
}
