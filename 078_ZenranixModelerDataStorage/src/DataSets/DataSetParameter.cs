/*
 * Describes one named, typed parameter of a data set. The type is stored in two parts: a base type
 * storage object and a flag that marks it as a range. The Type property joins the two parts on
 * read and splits them on write. Name, type and constraints are kept in undo-aware holders owned
 * by this object. Check reports naming and type problems. UnifyParameters merges parameter lists
 * from several data sets by name.
 */
using System.Collections.Generic;
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	[SelectableElement]
	[ModelClass("DataSets", "DataSetParameter", SdkName = "DataSets$DataSetParameter")]
	public sealed class DataSetParameter : DocumentObject<IDataSet>, IDataSetParameter, INamedDocumentObject, IHelpPageNameProvider
	{
		/// <summary>
		/// Strict naming rules, passed to ProblemsUtil.CheckName by Check.
		/// </summary>
		public static NameConfig NameConfig { get; } = NameConfig.Strict;

		public const string DEFAULT_NAME = "";

		public const bool DEFAULT_PARAMETER_TYPE_IS_RANGE = false;

		private readonly UndoAware<string> _name;

		private readonly UndoAware<DataTypeStorage> _parameterType;

		private readonly UndoAware<bool> _parameterTypeIsRange;

		private readonly UndoAwareList<IDataSetParameterConstraint> constraints;

		public DataSetParameter(IDataSet container, string name, DataType parameterType) : this(container, name, DataTypeStorageUtil.FromDataType(null, parameterType), parameterType.IsRange)
		{
		}

		[UsedImplicitly]
		public DataSetParameter(IDataSet container) : this(container, "", new UnknownType(null), false)
		{
		}

		/// <summary>
		/// Rebuilds the public type from the two stored parts. With the range flag set, only
		/// integer, float, decimal and date-time storage map to a range type; any other storage
		/// gives Unknown. For example, IntegerType storage with the flag set yields IntegerRange.
		/// </summary>
		public DataType Type
		{
			get
			{
				if (ParameterTypeIsRangeStorage)
				{
					if (ParameterTypeStorage is IntegerType)
						return DataType.IntegerRange;

					if (ParameterTypeStorage is FloatType)
						return DataType.FloatRange;

					if (ParameterTypeStorage is DecimalType)
						return DataType.DecimalRange;

					if (ParameterTypeStorage is DateTimeType)
						return DataType.DateTimeRange;

					return DataType.Unknown;
				}

				return ParameterTypeStorage.ToDataType();
			}
			set
			{
				// The storage is derived first, reusing the current storage object, and the flag
				// is then taken from value.IsRange, so the two parts always come from the same
				// assigned value.
				ParameterTypeStorage = DataTypeStorageUtil.FromDataType(ParameterTypeStorage, value);
				ParameterTypeIsRangeStorage = value.IsRange;
			}
		}

		[ModelProperty("Name", RetentionType = RetentionType.Model, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get { return _name.Value; }
			set { _name.Value = value; }
		}

		[ModelProperty("ParameterType", RetentionType = RetentionType.Storage, SdkName = "parameterType")]
		private DataTypeStorage ParameterTypeStorage
		{
			get { return _parameterType.Value; }
			set
			{
				// A null storage would break Type, which dereferences it on every read.
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				_parameterType.Value = value;
				// Makes the storage object point back to this parameter as its owner.
				value.Container = this;
			}
		}

		[ModelProperty("ParameterTypeIsRange", RetentionType = RetentionType.Storage, SdkName = "parameterTypeIsRange")]
		private bool ParameterTypeIsRangeStorage
		{
			get { return _parameterTypeIsRange.Value; }
			set { _parameterTypeIsRange.Value = value; }
		}

		/// <summary>
		/// Runtime-only string form of Type, computed on each read and not stored.
		/// </summary>
		[ModelProperty("Type", RetentionType = RetentionType.Runtime, SdkName = "parameterTypeRuntime")]
		private string ParameterTypeRuntime
		{
			get { return GetParameterTypeRuntime(); }
		}

		[ModelProperty("Constraints", RetentionType = RetentionType.Model, SdkName = "constraints")]
		public IList<IDataSetParameterConstraint> Constraints
		{
			get { return constraints; }
		}

		private string GetParameterTypeRuntime()
		{
			return Type.ToStorage();
		}

		public bool IsObject
		{
			get { return Type.Kind == DataTypeKind.Object; }
		}

		public override string ToString()
		{
			return $"{Name} ({Type})";
		}

		public DataSetParameterIdentifier Identifier
		{
			get
			{
				return new DataSetParameterIdentifier(Container.Identifier, Name);
			}
		}

		Identifier IIdentifiable.Identifier => Identifier;

		public void Check(IProblems problems)
		{
			// Checks the name against the container's other names, using the strict config.
			ProblemsUtil.CheckName(problems, NameConfig, Container, Name);

			if (Type.IsUnknown)
			{
				problems.AddError(ProblemDescriptions.CE0170__UNSPECIFIED_DATA_TYPE).At(this);
			}
		}

		/// <summary>
		/// Chooses the constraint class from the type kind. Decimal, float and integer share the
		/// numeric constraint; any other kind throws. The result is returned but not added to
		/// Constraints, so the caller must add it.
		/// </summary>
		public IDataSetParameterConstraint CreateConstraint(DataType dataType)
		{
			IDataSetParameterConstraint result;

			switch (dataType.Kind)
			{
				case DataTypeKind.Decimal:
				case DataTypeKind.Float:
				case DataTypeKind.Integer:
					result = new DataSetNumericConstraint(this);
					break;
				case DataTypeKind.DateTime:
					result = new DataSetDateTimeConstraint(this);
					break;
				case DataTypeKind.Object:
					result = new DataSetObjectConstraint(this);
					break;
				default: throw new InvalidOperationException("Unsupported type " + dataType.Kind);
			}

			return result;
		}

		/// <summary>
		/// Core constructor that every other constructor chains to. Storage must be non-null
		/// because Type and the Container hookup both dereference it.
		/// </summary>
		private DataSetParameter(IDataSet container, string name, [NotNull] DataTypeStorage parameterType, bool parameterTypeIsRange)
			: base(container)
		{
			if (parameterType == null)
				throw new ArgumentNullException(nameof(parameterType));

			_name = new UndoAware<string>(this, name);
			_parameterType = new UndoAware<DataTypeStorage>(this, parameterType);
			_parameterTypeIsRange = new UndoAware<bool>(this, parameterTypeIsRange);
			constraints = new UndoAwareList<IDataSetParameterConstraint>(this);

			// Sets the storage's back-reference through the undo manager, matching what the
			// ParameterTypeStorage setter does on later assignments.
			UndoManager.JustDo(this,
				() =>
				{
					this.ParameterTypeStorage.Container = this;
					return this;
				});
		}

		/// <summary>
		/// Merges the parameters of several data sets by name: one parameter per name, in first-seen order.
		/// A name declared with two different types gives a problem; the result is true when there is none.
		/// </summary>
		public static bool UnifyParameters(IEnumerable<DataSetParameter> parameters, out List<DataSetParameter> result, out List<UnifyParametersProblem> problems)
		{
			result = new List<DataSetParameter>();
			problems = new List<UnifyParametersProblem>();
			foreach (var parameter in parameters)
			{
				// Names are compared with ==, so the match is case-sensitive; the linear Find
				// makes the merge quadratic in the number of parameters.
				var existing = result.Find(p => p.Name == parameter.Name);
				// A repeated name with an equal type is dropped silently. Example: a:Integer,
				// b:String, a:Float gives result [a (Integer), b] and one problem for a (Integer
				// vs Float), so the method returns false.
				if (existing == null)
					result.Add(parameter);
				else if (!existing.Type.Equals(parameter.Type))
					problems.Add(new UnifyParametersProblem(parameter.Name, existing.Type, parameter.Type));
			}

			return problems.Count == 0;
		}

		public override string GetHelpPageName()
		{
			return "data-sets";
		}
	}
}
