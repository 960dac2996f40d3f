using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	/// <summary>
	/// A data set parameter access is stored on a <see cref="DataSetModuleRoleAccess"/> and describes a module role's
	/// access to a specific <see cref="IDataSetParameter"/>. This actually consists of two parameters; ParameterName,
	/// which must match the <see cref="IDataSetParameter.Name"/> of a data set parameter, and a variable list of
	/// <see cref="DataSetConstraintAccess"/> instances which each describe a constraint an the allowed access
	/// for this constraint.
	/// </summary>
	[ModelClass(nameof(DataSets), nameof(DataSetParameterAccess))]
	public sealed class DataSetParameterAccess : DocumentObject<DataSetModuleRoleAccess>, ICheckable
	{
		/// <summary>
		/// Object parameters get this entry instead of "(empty)"; Check relies on it being present
		/// whenever the parameter is an object.
		/// </summary>
		private const string NOT_EMPTY = "(not empty)";

		public const string DEFAULT_PARAMETER_NAME = "";
		[ModelProperty(nameof(ParameterName), RetentionType.SecondaryDocument, SdkName = "parameterName")]
		public string ParameterName { get; set; }

		private readonly UndoAwareList<DataSetConstraintAccess> constraintAccessList;

		[ModelProperty(nameof(ConstraintAccessList), RetentionType.SecondaryDocument, SdkName = "constraintAccessList")]
		public IList<DataSetConstraintAccess> ConstraintAccessList => constraintAccessList;


		public void Check(IProblems problems)
		{
			// Walks up three containers to reach the owning data set.
			var dataSet = Container.Container.Container;
			var parameter = dataSet.Parameters.FirstOrDefault(p => p.Name == ParameterName);
			// A missing parameter means the stored access no longer matches the data set, so the
			// error is reported on the module security and no further checks run.
			if (parameter == null) {
				problems.AddError(ProblemDescriptions.CE6054__DATA_SET_ACCESS_NEEDS_TO_BE_UPDATED_FOR_DATA_SET_DATASET(dataSet.Name)).At(GetModule().ModuleSecurity);
				return;
			}
			if (!parameter.IsObject)
				return;
			// First throws if the entry is absent, so this assumes UpdateModel has already run for
			// this object parameter.
			var notEmptyConstraint = constraintAccessList.First(c => c.ConstraintText == NOT_EMPTY);
			if (!notEmptyConstraint.Enabled)
				return;
			// "(not empty)" alone would add no real limit, so at least one other constraint must
			// be enabled alongside it.
			if (!constraintAccessList.Where(c => c.ConstraintText != NOT_EMPTY).Where(c => c.Enabled).Any()) {
				problems.AddError(ProblemDescriptions.CE0171__CAN_ONLY_BE_ENABLED_WHEN_AT_LEAST_ONE_OTHER_CONSTRAINT_ENABLED(NOT_EMPTY)).At(this);
			}
		}

		/// <summary>
		/// Rebuilds the list in the order of the parameter's current constraint texts, reusing
		/// existing entries so their Enabled flags survive. Returns true only when the sequence of
		/// texts changed.
		/// </summary>
		internal bool UpdateModel(IDataSetParameter parameter)
		{
			var list = new List<DataSetConstraintAccess>();

			foreach (var constraintText in AllConstraintTexts(parameter))
			{
				// New entries start enabled for non-object parameters and disabled for object
				// parameters.
				var constraintAccess = FindConstraintAccess(constraintText) ?? new DataSetConstraintAccess(this, constraintText, !parameter.IsObject);
				// Duplicate constraint texts resolve to the same existing entry, which is kept
				// only once.
				if (!list.Contains(constraintAccess))
					list.Add(constraintAccess);
			}

			// Compares texts in order, so a pure reordering also counts as a change and is written
			// back.
			var changed = !list.Select(dsca => dsca.ConstraintText).SequenceEqual(constraintAccessList.Select(dsca => dsca.ConstraintText));
			if (changed)
			{
				constraintAccessList.Clear();
				constraintAccessList.AddRange(list);
			}

			return changed;
		}

		/// <summary>
		/// Booleans yield exactly "true" and "false" with no empty entry; an enumeration that
		/// cannot be resolved yields only "(empty)".
		/// </summary>
		private static IEnumerable<string> AllConstraintTexts(IDataSetParameter parameter)
		{
			if (parameter.Type.Kind == DataTypeKind.Boolean)
			{
				yield return "true";
				yield return "false";
			}
			else if (parameter.Type.Kind == DataTypeKind.Enumeration)
			{
				var enumeration = IdentifierUtil.Resolve(parameter.Type.EnumerationId, parameter);
				if (enumeration != null)
					foreach (var value in enumeration.Values)
						yield return value.Name;
			}
			else
			{
				foreach (var constraint in parameter.Constraints)
					yield return constraint.ToString();
			}

			if (parameter.Type.Kind != DataTypeKind.Boolean) {
				if (parameter.Type.Kind == DataTypeKind.Object)
					yield return NOT_EMPTY;
				else
					yield return "(empty)";
			}	
		}

		private DataSetConstraintAccess FindConstraintAccess(string constraintText)
		{
			return constraintAccessList.FirstOrDefault(a => a.ConstraintText == constraintText);
		}

		/// <summary>
		/// Gets the access level granted. 
		/// </summary>
		/// <param name="parameter">The parameter to verify access on.</param>
		/// <returns><see cref="AccessLevel.Full"/> in case there are no constraint access instances or all constraint accesses
		/// grant access. <see cref="AccessLevel.No"/> in case the parameter is not an object and all constraint accesses are disabled.
		/// <see cref="AccessLevel.Limited"/> otherwise.</returns>
		internal AccessLevel GetAccessLevel(IDataSetParameter parameter)
		{
			// An empty list means nothing has been configured yet, which grants full access.
			if (constraintAccessList.Count == 0)
				return AccessLevel.Full;

			// For object parameters the meaning of Enabled is inverted: a disabled entry counts
			// toward full access, so with none enabled the result is Full, never No.
			bool accessible = !parameter.IsObject;
			var enabledCount = constraintAccessList.Count(constraintAccess => constraintAccess.Enabled == accessible);
			if (enabledCount == constraintAccessList.Count)
				return AccessLevel.Full;
			// Object parameters never reach No; at worst they are Limited.
			if (enabledCount == 0 && !parameter.IsObject)
				return AccessLevel.No;
			return AccessLevel.Limited;
		}

		// Never use this constructor.
		[UsedImplicitly]
		DataSetParameterAccess(DataSetModuleRoleAccess container) : this(container, DEFAULT_PARAMETER_NAME)
		{
		}

		public DataSetParameterAccess(DataSetModuleRoleAccess container, string parameterName)
			: base(container)
		{
			this.ParameterName = parameterName;
			constraintAccessList = new UndoAwareList<DataSetConstraintAccess>(this);
		}
	}
}
