/*
 * Models a named project constant with an undo-tracked data type, default value string and
 * client-exposure flag, and checks it for problems. Each property reads and writes through an
 * UndoAware wrapper created in the constructor, and the type is held as a DataTypeStorage whose
 * container is set to this constant on every assignment. Check first rejects data types outside
 * the allowed list and only then parses the default value according to the type's kind. The static
 * Validate helpers catch parse exceptions and turn them into failed Results, so an invalid value
 * becomes a reported problem rather than a thrown exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Actions;
using Zenranix.Modeler.Common.Attributes;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Constants
{
	[ModelClass("Constants", "Constant", SdkName = "Constants$Constant")]
	public sealed class Constant : NamedDocument, IConstant
	{
		public const string DEFAULT_DEFAULT_VALUE = "";
		public const bool DEFAULT_EXPOSED_TO_CLIENT = false;

		private readonly UndoAware<DataTypeStorage> _type;
		private readonly UndoAware<string> _defaultValue;
		private readonly UndoAware<bool> _exposedToClient;

		[ModelProperty("Type", RetentionType.Model, SdkName = "type", IsPublic = true)]
		private DataTypeStorage TypeStorage
		{
			get { return _type.Value; }
			set
			{
				// The value is rejected before anything is stored, because the next step sets its
				// Container and DataType and TypeRuntime both convert from whatever storage is
				// held.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_type.Value = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// Each get converts the stored form afresh. A set builds new storage from the current one
		/// and routes it through TypeStorage, so the change is undo-tracked and the new storage
		/// gets this constant as container.
		/// </summary>
		public DataType DataType
		{
			get { return TypeStorage.ToDataType(); }
			set { TypeStorage = TypeStorage.FromDataType(value); }
		}

		/// <summary>
		/// Read-only and computed on every access from the current type storage, so it never holds
		/// a value of its own.
		/// </summary>
		[ModelProperty("DataType", RetentionType.Runtime, SdkName = "typeRuntime")]
		private string TypeRuntime
		{
			get { return GetTypeRuntime(); }
		}

		private string GetTypeRuntime()
		{
			return TypeStorage.ToDataType().ToStorage();
		}

		[ModelProperty("DefaultValue", RetentionType.Model, SdkName = "defaultValue")]

		public string DefaultValue
		{
			get { return _defaultValue.Value; }
			set
			{
				_defaultValue.Value = value;
			}
		}

		[ModelProperty("ExposedToClient", RetentionType.Storage, SdkName = "exposedToClient")]
		public bool ExposedToClient
		{
			get { return _exposedToClient.Value; }
			set
			{
				_exposedToClient.Value = value;
			}
		}

		public ConstantIdentifier Identifier
		{
			get
			{
				// Built from the containing module and the current Name on each call, so a rename
				// yields a different identifier.
				return (ConstantIdentifier)this.DocumentType.CreateIdentifier(GetModule(), this.Name);
			}
		}

		public Constant(IFolder container, string name) : base(container, name)
		{
			// The initial values match the DEFAULT_DEFAULT_VALUE and DEFAULT_EXPOSED_TO_CLIENT
			// constants, and the type starts as a string type owned by this constant.
			this._type = new UndoAware<DataTypeStorage>(this, new StringType(this), false);
			this._defaultValue = new UndoAware<string>(this, "", false);
			this._exposedToClient = new UndoAware<bool>(this, false, false);
		}

		/// <summary>
		/// Delegates to the main constructor so the undo-aware fields are created the same way.
		/// </summary>
		[UsedImplicitly]
		private Constant(IFolder container)
			: this(container, "")
		{ }

		public static IEnumerable<DataType> GetAllowedTypes()
		{
			return ALLOWED_TYPES;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// Returning here means a constant with a disallowed type gets one error only, and its
			// value is never parsed against that type.
			if (!GetAllowedTypes().Contains(DataType))
			{
				problems.AddError(ProblemDescriptions.CE0046__INVALID_DATA_TYPE(DataType.ToString())).At(this);
				return;
			}

			CheckValue(this, problems, DataType, DefaultValue);
		}

		/// <summary>
		/// Public and static so a value can be checked against any data type, with the error
		/// attached to the given origin object.
		/// </summary>
		public static void CheckValue(IDocumentObject origin, IProblems problems, DataType dataType, string value)
		{
			if (IsValidValue(dataType, value) == false)
			{
				problems.AddError(ProblemDescriptions.CE0047__INVALID_VALUE(dataType.ToString(), value)).At(origin);
			}
		}

		private static bool IsValidValue(DataType dataType, string value)
		{
			// Kinds without a case, such as String, accept any value. For Integer, "12" passes,
			// while "1.5" fails because long.Parse rejects the fraction.
			switch (dataType.Kind)
			{
				case DataTypeKind.Boolean:
					return ValidateBoolean(value).Successful;
				case DataTypeKind.Integer:
					return ValidateLong(value).Successful;
				case DataTypeKind.Float:
					return ValidateDouble(value).Successful;
				case DataTypeKind.Decimal:
					return ValidateDecimal(value).Successful;
				case DataTypeKind.DateTime:
					return ValidateDateTime(value).Successful;
				default:
					return true;
			}
		}

		internal static Result<bool> ValidateBoolean(string value)
		{
			try
			{
				// bool.Parse accepts "true" or "false" in any letter case, with surrounding
				// whitespace. A null value throws and becomes a failure like any other parse
				// error.
				return Result.Success(bool.Parse(value));
			}
			catch (Exception ex)
			{
				return Result.Failure<bool>(ex);
			}
		}

		internal static Result<DateTime> ValidateDateTime(string value)
		{
			try
			{
				// The "s" sortable pattern requires a year-month-day date, a T, and
				// hour:minute:second, with no fractional seconds and no offset. Any other layout
				// fails.
				return Result.Success(DateTime.ParseExact(value, "s", null, System.Globalization.DateTimeStyles.None));
			}
			catch (Exception ex)
			{
				return Result.Failure<DateTime>(ex);
			}
		}

		internal static Result<long> ValidateLong(string value)
		{
			try
			{
				// Parsed with the current culture. A number outside the long range, such as
				// 9223372036854775808, throws an OverflowException, which becomes a failure.
				return Result.Success(long.Parse(value));
			}
			catch (Exception ex)
			{
				return Result.Failure<long>(ex);
			}
		}

		internal static Result<double> ValidateDouble(string value)
		{
			try
			{
				// Unlike ValidateLong, this uses the number format from DoubleUtil, and so does
				// ValidateDecimal.
				return Result.Success(double.Parse(value, DoubleUtil.InvariantNumberFormatInfo));
			}
			catch (Exception ex)
			{
				return Result.Failure<double>(ex);
			}
		}

		internal static Result<decimal> ValidateDecimal(string value)
		{
			try
			{
				return Result.Success(decimal.Parse(value, DoubleUtil.InvariantNumberFormatInfo));
			}
			catch (Exception ex)
			{
				return Result.Failure<decimal>(ex);
			}
		}

		public override string GetHelpPageName()
		{
			return "constants";
		}

		/// <summary>
		/// Check tests DataType against this array with Contains, so a type missing here is
		/// reported as invalid before its value is looked at.
		/// </summary>
		private static readonly DataType[] ALLOWED_TYPES =
		{
			DataType.Boolean, DataType.DateTime, DataType.Decimal, DataType.Integer, DataType.String
		};
	}
}
