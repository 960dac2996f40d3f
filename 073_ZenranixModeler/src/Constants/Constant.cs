/*
 * Defines a named model document that holds a typed value: its data type, a default value string
 * and a client-exposure flag, each kept in an UndoAware wrapper. The public DataType property
 * converts to and from a stored type object, and the same type is also exposed as a transient
 * storage string. Check first limits the type to an allowed set and, only when the type passes,
 * parses the default value against that type. A companion document-type service builds identifiers
 * from a module and a name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Constants {
	[ModelClass("Constants", "Constant", SdkName = "Constants$Constant")]
	public sealed class Constant : NamedDocument, IConstant {
		/// <summary>
		/// Fixed default value that should be used when generating a new constant, because the constant UI does not
		/// specify a default value for new constants.
		/// </summary>
		public const string DEFAULT_DEFAULT_VALUE = "";

		/// <summary>
		/// Fixed exposed-to-client value that should be used when generating a new constant, because the constant UI
		/// does not specify a value for this for new constants.
		/// </summary>
		public const bool DEFAULT_EXPOSED_TO_CLIENT = false;

		/// <summary>
		/// Check matches against these using DataType equality, which compares kind, entity id and
		/// enumeration id; none of these five carry ids, so an enumeration, object or Float type
		/// never matches.
		/// </summary>
		private static readonly DataType[] ALLOWED_TYPES = new[] {
			DataType.Boolean, DataType.DateTime, DataType.Decimal, DataType.Integer, DataType.String
		};


		/// <summary>
		/// The constructor starts this as a StringType instance; later assignments go through
		/// TypeStorage.
		/// </summary>
		private readonly UndoAware<DataTypeStorage> _type;
		public DataType DataType {
			get { return TypeStorage.ToDataType(); }
			// The util receives the current storage along with the new value, and its result
			// passes through TypeStorage's setter, which rejects null and sets the container.
			set { TypeStorage = DataTypeStorageUtil.FromDataType(TypeStorage, value); }
		}

		/// <summary>
		/// Round-trips the stored type through DataType.ToStorage, giving for example the kind name
		/// "String" for plain kinds or "#" plus the enumeration id.
		/// </summary>
		private string GetTypeRuntime() {
			return TypeStorage.ToDataType().ToStorage();
		}

		private readonly UndoAware<string> _defaultValue;
		private readonly UndoAware<bool> _exposedToClient;

		public ConstantIdentifier Identifier {
			// Built on every access from the current module and Name, so it reflects renames; the
			// cast expects the document type to return a ConstantIdentifier.
			get { return (ConstantIdentifier) DocumentType.CreateIdentifier(GetModule(), Name); }
		}

		public static IEnumerable<DataType> GetAllowedTypes() {
			return ALLOWED_TYPES;
		}
		public override void Check(IProblems problems) {
			base.Check(problems);

			// Returning here reports a disallowed type once, without also flagging the default
			// value as invalid for that type.
			if (!GetAllowedTypes().Contains(DataType)) {
				problems.AddError(ProblemDescriptions.CE0046__INVALID_DATA_TYPE(DataType.ToString())).At(this);
				return;
			}

			CheckValue(this, problems, DataType, DefaultValue, DefaultValue);
		}

		/// <summary>
		/// displayValue is only used in the error text, so callers can show text that differs from
		/// the parsed value.
		/// </summary>
		public static void CheckValue(IDocumentObject origin, IProblems problems, DataType dataType, string value, string displayValue) {
			if (!IsValidValue(dataType, value)) {
				problems.AddError(ProblemDescriptions.CE0047__INVALID_VALUE(dataType.ToString(), displayValue)).At(origin);
			}
		}

		/// <summary>
		/// Kinds with no case, such as String, accept any text. Parse exceptions become failed
		/// Results, so a bad value is reported instead of being thrown.
		/// </summary>
		private static bool IsValidValue(DataType dataType, string value) {
			switch (dataType.Kind) {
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

		internal static Result<bool> ValidateBoolean(string value) {
			try {
				return Result.Success<bool>(bool.Parse(value));
			} catch (Exception ex) {
				return Result.Failure<bool>(ex);
			}
		}

		/// <summary>
		/// Format "s" requires year-month-day, a literal T, then hours:minutes:seconds, with no
		/// fraction or offset.
		/// </summary>
		internal static Result<DateTime> ValidateDateTime(string value) {
			try {
				return Result.Success<DateTime>(DateTime.ParseExact(value, "s", null, DateTimeStyles.None));
			} catch (Exception ex) {
				return Result.Failure<DateTime>(ex);
			}
		}

		/// <summary>
		/// long.Parse allows only a sign, digits and surrounding whitespace, so "1.0" fails, and so
		/// does 9223372036854775808 by overflow.
		/// </summary>
		internal static Result<long> ValidateLong(string value) {
			try {
				return Result.Success<long>(long.Parse(value));
			} catch (Exception ex) {
				return Result.Failure<long>(ex);
			}
		}

		internal static Result<double> ValidateDouble(string value) {
			try {
				return Result.Success<double>(double.Parse(value, DoubleUtil.InvariantNumberFormatInfo));
			} catch (Exception ex) {
				return Result.Failure<double>(ex);
			}
		}

		/// <summary>
		/// decimal.Parse with only a provider uses the Number style: sign, decimal point and
		/// thousands separators, but no exponent.
		/// </summary>
		internal static Result<decimal> ValidateDecimal(string value) {
			try {
				return Result.Success<decimal>(decimal.Parse(value, DoubleUtil.InvariantNumberFormatInfo));
			} catch (Exception ex) {
				return Result.Failure<decimal>(ex);
			}
		}

		/// <summary>
		/// These fields are set directly, so the initial StringType does not get its container set
		/// the way TypeStorage's setter would set it.
		/// </summary>
		public Constant(IFolder container, string name) : base(container, name) {
			_type = new UndoAware<DataTypeStorage>(this, new StringType(this), false);
			_defaultValue = new UndoAware<string>(this, DEFAULT_DEFAULT_VALUE, false);
			_exposedToClient = new UndoAware<bool>(this, DEFAULT_EXPOSED_TO_CLIENT, false);
		}

		[UsedImplicitly]
		private Constant(IFolder container) : this(container, String.Empty) {
		}


		[ModelProperty("Type", RetentionType.Document, SdkName = "type", IsPublic = true)]
		private DataTypeStorage TypeStorage {
			get { return _type.Value; }
			// Null is rejected before the wrapper changes, and the container is set only after the
			// value is stored.
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}

				_type.Value = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// Transient and recomputed from TypeStorage on every read.
		/// </summary>
		[ModelProperty("DataType", RetentionType.Transient, SdkName = "typeRuntime")]
		private string TypeRuntime => GetTypeRuntime();

		[ModelProperty("DefaultValue", RetentionType.Document, SdkName = "defaultValue")]
		public string DefaultValue {
			get { return _defaultValue.Value; }
			set { _defaultValue.Value = value; }
		}

		[ModelProperty("ExposedToClient", RetentionType.Model, SdkName = "exposedToClient")]
		public bool ExposedToClient {
			get { return _exposedToClient.Value; }
			set { _exposedToClient.Value = value; }
		}

		public override string GetHelpPageName() {
			return "constants";
		}
	}

	[Service]
	public class ConstantDocumentType : NamedDocumentTypeWithInterface<Constant, IConstant> {
		public override LocalizableString Name {
			get { return (LocalizableString) "Constant"; }
		}

		public override Identifier CreateIdentifier(IModule module, string name) {
			return new ConstantIdentifier(module.Identifier, name);
		}
	}
}
