/*
 * Stores an enabled flag for one constraint of a data set parameter, as part of a module role's
 * parameter access. The constraint is identified by its text and resolved on each read by matching
 * ToString of the parameter's constraints.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	[ModelClass("DataSets", "DataSetConstraintAccess", SdkName = "DataSets$DataSetConstraintAccess")]
	public sealed class DataSetConstraintAccess : DocumentObject<DataSetParameterAccess>
	{
		public const string DEFAULT_CONSTRAINT_TEXT = "";

		public const bool DEFAULT_ENABLED = false;

		private string constraintText;
		private readonly UndoAware<bool> _enabled;
		
		private IDataSetParameterConstraint GetConstraint()
		{
			// Climbs four containers to reach the data set. It expects a parameter whose name
			// equals the container's ParameterName, and returns null when no constraint's ToString
			// equals the stored text.
			return Container.Container.Container.Container.Parameters.First(p => p.Name == Container.ParameterName)
								   .Constraints.FirstOrDefault(c => c.ToString() == constraintText);
		}

		public DataSetConstraintAccess(DataSetParameterAccess container, string constraintText, bool enabled)
			: base(container)
		{
			// The text is a plain field, unlike the undo-aware enabled flag.
			this.constraintText = constraintText;
			_enabled = new UndoAware<bool>(this, enabled);
		}

		[UsedImplicitly]
		private DataSetConstraintAccess(DataSetParameterAccess container) : this(container, "", false)
		{
		}

		/// <summary>
		/// Resolved on every read and never stored; any change to a constraint's ToString output
		/// breaks the match.
		/// </summary>
		[ModelProperty("ConstraintPointer", RetentionType = RetentionType.Runtime, StorageType = StorageType.ByName, SdkName = "constraint")]
		private IDataSetParameterConstraint Constraint
		{
			get { return GetConstraint(); }
		}

		[ModelProperty("ConstraintText", RetentionType = RetentionType.Model, SdkName = "constraintText")]
		public string ConstraintText
		{
			get { return constraintText; }
			set { constraintText = value; }
		}

		[ModelProperty("Enabled", RetentionType = RetentionType.Model, SdkName = "enabled")]
		public bool Enabled
		{
			get { return _enabled.Value; }
			set { _enabled.Value = value; }
		}
	}
}
