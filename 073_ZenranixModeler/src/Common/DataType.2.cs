using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using EnumUtil = Zenranix.Modeler.Utility.EnumUtil;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Indicates the type of a data object.
	/// </summary>
	[TypeConverter(typeof(DataTypeTypeConverter))]
	public struct DataType
	{
		/// <summary>
		/// Shown where a type has not been set.
		/// </summary>
		public const string UNKNOWN_TYPE = "(Not set)";
		public const string NULL_VALUE = "(empty)";
		public const string TRUE_VALUE = "true";
		public const string FALSE_VALUE = "false";

		private readonly DataTypeKind kind;
		private readonly EnumerationIdentifier enumerationId;
		private readonly EntityIdentifier entityId;

		/// <summary>
		/// Each shared instance carries only a kind with both identifiers null, so it equals any
		/// other DataType built from the same kind.
		/// </summary>
		static DataType() {
			Unknown = new DataType(DataTypeKind.Unknown);
			Empty = new DataType(DataTypeKind.Empty);
			Void = new DataType(DataTypeKind.Void);
			Boolean = new DataType(DataTypeKind.Boolean);
			Binary = new DataType(DataTypeKind.Binary);
			Integer = new DataType(DataTypeKind.Integer);
			IntegerRange = new DataType(DataTypeKind.IntegerRange);
			Float = new DataType(DataTypeKind.Float);
			FloatRange = new DataType(DataTypeKind.FloatRange);
			Decimal = new DataType(DataTypeKind.Decimal);
			DecimalRange = new DataType(DataTypeKind.DecimalRange);
			DateTime = new DataType(DataTypeKind.DateTime);
			DateTimeRange = new DataType(DataTypeKind.DateTimeRange);
			String = new DataType(DataTypeKind.String);
			AnyEnumeration = new DataType(DataTypeKind.AnyEnumeration);
			AnyList = new DataType(DataTypeKind.AnyList);
			AnyObject = new DataType(DataTypeKind.AnyObject);
			OptionalDateTime = new DataType(DataTypeKind.OptionalDateTime);
			OptionalInteger = new DataType(DataTypeKind.OptionalInteger);
			OptionalDecimal = new DataType(DataTypeKind.OptionalDecimal);
			OptionalFloat = new DataType(DataTypeKind.OptionalFloat);
		}

		/// <summary>
		/// Used for kinds without an identifier. Both identifiers stay null.
		/// </summary>
		private DataType(DataTypeKind kind) {
			this.kind = kind;
			this.enumerationId = null;
			this.entityId = null;
		}

		/// <summary>
		/// Rejecting null here means every Enumeration value built through this constructor has an
		/// identifier for ToStorage, ToString and CanBeUsedAs.
		/// </summary>
		private DataType(EnumerationIdentifier enumerationId) {
			if (enumerationId == null) {
				throw new ArgumentNullException("enumerationId");
			}
			this.kind = DataTypeKind.Enumeration;
			this.enumerationId = enumerationId;
			this.entityId = null;
		}

		/// <summary>
		/// The kind is taken as given; the callers in this file pass only Object, List, Id or
		/// IdList. A null identifier throws, so those kinds always carry one.
		/// </summary>
		private DataType(EntityIdentifier entityId, DataTypeKind kind) {
			if (entityId == null) {
				throw new ArgumentNullException("entityId");
			}
			this.kind = kind;
			this.enumerationId = null;
			this.entityId = entityId;
		}

		/// <summary>
		///	Gets the <see cref="DataTypeKind"/> that identifies the type of this DataType object.
		/// </summary>
		public DataTypeKind Kind {
			get { return kind; }
		}

		/// <summary>
		/// Gets the identifier of the enumeration that this DataType refers to. Is null if this object does not refer to an enumeration.
		/// </summary>
		public EnumerationIdentifier EnumerationId {
			get { return enumerationId; }
		}

		/// <summary>
		/// Gets the identifier of the entity that this DataType refers to. Is null if this object does not refer to an entity.
		/// </summary>
		public EntityIdentifier EntityId {
			get { return entityId; }
		}

		/// <summary>
		/// Gets a boolean indicating whether this is not Unknown
		/// </summary>
		public bool IsKnown {
			get {
				return kind != DataTypeKind.Unknown;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this datatype is neither void nor unknown.
		/// </summary>
		public bool IsValue {
			// Empty counts as a value here; only Void and Unknown do not.
			get {
				return kind != DataTypeKind.Void && kind != DataTypeKind.Unknown;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is Unknown
		/// </summary>
		public bool IsUnknown {
			get {
				return kind == DataTypeKind.Unknown;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is Empty
		/// </summary>
		public bool IsEmpty {
			get {
				return kind == DataTypeKind.Empty;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is Boolean
		/// </summary>
		public bool IsBoolean {
			get {
				return kind == DataTypeKind.Boolean;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is Binary
		/// </summary>
		public bool IsBinary {
			get {
				return kind == DataTypeKind.Binary;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is Void
		/// </summary>
		public bool IsVoid {
			get {
				return kind == DataTypeKind.Void;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is Id
		/// </summary>
		public bool IsId {
			get { return kind == DataTypeKind.Id; }
		}

		/// <summary>
		/// Gets a boolean indicating whether this is IdList
		/// </summary>
		public bool IsIdList {
			get { return kind == DataTypeKind.IdList; }
		}

		/// <summary>
		/// Gets a boolean indicating whether this is Enumeration
		/// </summary>
		public bool IsEnumeration {
			get {
				return kind == DataTypeKind.Enumeration;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is a primitive type
		/// </summary>
		public bool IsPrimitive {
			// Enumeration counts as primitive, while range and optional kinds do not.
			get {
				return
					kind == DataTypeKind.Boolean ||
					kind == DataTypeKind.Binary ||
					kind == DataTypeKind.Integer ||
					kind == DataTypeKind.Float ||
					kind == DataTypeKind.Decimal ||
					kind == DataTypeKind.DateTime ||
					kind == DataTypeKind.String ||
					kind == DataTypeKind.Enumeration;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is a range type
		/// </summary>
		public bool IsRange {
			get {
				return
					kind == DataTypeKind.IntegerRange ||
					kind == DataTypeKind.FloatRange ||
					kind == DataTypeKind.DecimalRange ||
					kind == DataTypeKind.DateTimeRange;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is a numeric type
		/// </summary>
		public bool IsNumeric {
			get {
				return kind == DataTypeKind.Integer || kind == DataTypeKind.Float || kind == DataTypeKind.Decimal;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is an Object or a List
		/// </summary>
		public bool IsObjectOrList {
			get { return IsObject || IsList; }
		}

		/// <summary>
		/// Gets a boolean indicating whether this is an Object, a List, an Id or an IdList
		/// </summary>
		public bool IsObjectOrListOrIds {
			get { return IsObject || IsList || IsId || IsIdList; }
		}

		/// <summary>
		/// Gets a boolean indicating whether this is an Object
		/// </summary>
		public bool IsObject {
			get {
				return kind == DataTypeKind.Object;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is an AnyObject
		/// </summary>
		public bool IsAnyObject {
			get {
				return kind == DataTypeKind.AnyObject;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is a List
		/// </summary>
		public bool IsList {
			get {
				return kind == DataTypeKind.List;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this is an AnyList
		/// </summary>
		public bool IsAnyList {
			get {
				return kind == DataTypeKind.AnyList;
			}
		}

		/// <summary>
		/// Gets a boolean indicating whether this type can be empty, which is when the type is not Boolean
		/// </summary>
		public bool CanBeEmpty {
			// Only Boolean rejects Empty. CanBeUsedAs relies on this to let Empty pass for every
			// other expected type.
			get {
				return kind != DataTypeKind.Boolean;
			}
		}

		/// <summary>
		/// Gets a DataType object that represents an unknown type.
		/// </summary>
		public static DataType Unknown { get; set; }

		/// <summary>
		/// Gets a DataType object that represents the empty constant.
		/// </summary>
		public static DataType Empty { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the void type.
		/// </summary>
		public static DataType Void { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the boolean type.
		/// </summary>
		public static DataType Boolean { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the binary type.
		/// </summary>
		public static DataType Binary { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the integer type.
		/// </summary>
		public static DataType Integer { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the integer range type.
		/// </summary>
		public static DataType IntegerRange { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the float type.
		/// </summary>
		public static DataType Float { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the float range type.
		/// </summary>
		public static DataType FloatRange { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the decimal type.
		/// </summary>
		public static DataType Decimal { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the decimal range type.
		/// </summary>
		public static DataType DecimalRange { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the datetime type.
		/// </summary>
		public static DataType DateTime { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the datetime range type.
		/// </summary>
		public static DataType DateTimeRange { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents the string type.
		/// </summary>
		public static DataType String { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents any enumeration type.
		/// </summary>
		public static DataType AnyEnumeration { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents any list type.
		/// </summary>
		public static DataType AnyList { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents any object type.
		/// </summary>
		public static DataType AnyObject { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents an optional datetime type.
		/// </summary>
		public static DataType OptionalDateTime { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents an optional integer type.
		/// </summary>
		public static DataType OptionalInteger { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents an optional decimal type.
		/// </summary>
		public static DataType OptionalDecimal { get; private set; }

		/// <summary>
		/// Gets a DataType object that represents an optional float type.
		/// </summary>
		public static DataType OptionalFloat { get; private set; }

		#region Creating DataType objects

		/// <summary>
		/// Creates a new DataType object that refers to the specified enumeration.
		/// </summary>
		public static DataType FromEnumerationId(EnumerationIdentifier enumerationId) {
			return new DataType(enumerationId);
		}

		/// <summary>
		/// Creates a new DataType object that refers to the specified enumeration.
		/// </summary>
		public static DataType FromEnumeration(IEnumeration enumeration) {
			return new DataType(enumeration.Identifier);
		}

		/// <summary>
		/// Creates a new DataType object that refers to the specified entity type.
		/// </summary>
		public static DataType Object(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.Object);
		}

		/// <summary>
		/// Creates a new DataType object that refers to the specified entity type.
		/// </summary>
		public static DataType Object(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.Object);
		}

		//Creates a new DataType for retrieving references to the specified entity type.
		public static DataType Id(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.Id);
		}

		//Creates a new DataType for retrieving references to the specified entity type.
		public static DataType Id(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.Id);
		}

		/// <summary>
		/// Creates a new DataType object that refers to the specified entity type.
		/// </summary>
		public static DataType List(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.List);
		}

		/// <summary>
		/// Creates a new DataType object that refers to the specified entity type.
		/// </summary>
		public static DataType List(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.List);
		}

		public static DataType IdList(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.IdList);
		}

		public static DataType IdList(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.IdList);
		}

		/// <summary>
		/// Creates a new DataType object that refers to the same type as the specified attribute.
		/// </summary>
		public static DataType FromAttribute(IAttr attribute) {
			// A null attribute yields Unknown, which CanBeUsedAs accepts against any expected
			// type.
			return attribute != null ? attribute.Type.GetDataType() : DataType.Unknown;
		}

		/// <summary>
		/// Creates a new DataType object that refers the same type as the specified DataType.
		/// </summary>
		public static DataType FromDataType(DataType other) {
			// Copies by writing the storage text and parsing it back, so it throws wherever
			// FromStorage would.
			return FromStorage(other.ToStorage());
		}

		/// <summary>
		/// Creates a new DataType object that refers to the specified DataTypeKind. Does not work for enumerations and list/object types.
		/// </summary>
		public static DataType FromKind(DataTypeKind kind) {
			// Kinds that need an identifier cannot be built from the kind alone and throw
			// InvalidOperationException. Values outside the listed members throw
			// ArgumentOutOfRangeException.
			switch (kind) {
				case DataTypeKind.Unknown:
					return DataType.Unknown;
				case DataTypeKind.Void:
					return DataType.Void;
				case DataTypeKind.Empty:
					return DataType.Empty;
				case DataTypeKind.Boolean:
					return DataType.Boolean;
				case DataTypeKind.Binary:
					return DataType.Binary;
				case DataTypeKind.Integer:
					return DataType.Integer;
				case DataTypeKind.IntegerRange:
					return DataType.IntegerRange;
				case DataTypeKind.Float:
					return DataType.Float;
				case DataTypeKind.FloatRange:
					return DataType.FloatRange;
				case DataTypeKind.Decimal:
					return DataType.Decimal;
				case DataTypeKind.DecimalRange:
					return DataType.DecimalRange;
				case DataTypeKind.DateTime:
					return DataType.DateTime;
				case DataTypeKind.DateTimeRange:
					return DataType.DateTimeRange;
				case DataTypeKind.String:
					return DataType.String;
				case DataTypeKind.AnyEnumeration:
					return DataType.AnyEnumeration;
				case DataTypeKind.AnyList:
					return DataType.AnyList;
				case DataTypeKind.AnyObject:
					return DataType.AnyObject;
				case DataTypeKind.OptionalDateTime:
					return DataType.OptionalDateTime;
				case DataTypeKind.OptionalInteger:
					return DataType.OptionalInteger;
				case DataTypeKind.OptionalDecimal:
					return DataType.OptionalDecimal;
				case DataTypeKind.OptionalFloat:
					return DataType.OptionalFloat;
				case DataTypeKind.Enumeration:
				case DataTypeKind.Object:
				case DataTypeKind.List:
				case DataTypeKind.Id:
				case DataTypeKind.IdList:
					throw new InvalidOperationException(string.Format("Cannot create a data type of kind {0} without an identifier.", kind));
				default:
					throw new ArgumentOutOfRangeException("kind");
			}
		}

		/// <summary>
		/// Converts a range <see cref="DataTypeKind"/> to the non Range datatype.
		/// </summary>
		/// <param name="kind">The kind that could either be a Range type or a non Range type</param>
		/// <returns>If kind is a Range type, the non Range type will be returned, otherwise kind. All other types will be returned as well.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic complexity is acceptable for a 1-number-in-1-number-out type-stripper.")]
		public static DataTypeKind FromRangeKind(DataTypeKind kind) {
			// Same mapping as ToSingle, but on the kind. FloatRange gives Float, while Float or
			// String come back unchanged.
			switch (kind) {
				case DataTypeKind.IntegerRange:
					return DataTypeKind.Integer;
				case DataTypeKind.FloatRange:
					return DataTypeKind.Float;
				case DataTypeKind.DecimalRange:
					return DataTypeKind.Decimal;
				case DataTypeKind.DateTimeRange:
					return DataTypeKind.DateTime;
				default:
					return kind;
			}
		}

		#endregion

		#region Equals and operator overrides

		/// <summary>
		/// Indicates whether the current data type is equal to another data type.
		/// </summary>
		public bool Equals(DataType other) {
			// check data type kind
			if (this.kind != other.kind) {
				return false;
			}
			// check entity identifier
			if (!object.Equals(this.entityId, other.entityId)) {
				return false;
			}
			// check enumeration identifier
			if (!object.Equals(this.enumerationId, other.enumerationId)) {
				return false;
			}
			// all done
			return true;
		}

		/// <summary>
		/// Equality is by value: kind plus both identifiers, compared with object.Equals so two
		/// null identifiers match.
		/// </summary>
		public static bool operator ==(DataType left, DataType right) {
			return left.Equals(right);
		}

		public static bool operator !=(DataType left, DataType right) {
			return !left.Equals(right);
		}

		/// <summary>
		/// A boxed DataType compares by value; any other object, including null, is unequal.
		/// </summary>
		public override bool Equals(object obj) {
			return obj is DataType ? Equals((DataType)obj) : false;
		}

		/// <summary>
		/// Only identifiers that are present are mixed in. Two values that Equals accepts have the
		/// same kind and identifiers, so they hash alike as long as the identifier types hash
		/// consistently with their Equals.
		/// </summary>
		public override int GetHashCode() {
			int hash = this.kind.GetHashCode();
			if (this.entityId != null) {
				hash = hash ^ this.entityId.GetHashCode();
			}
			if (this.enumerationId != null) {
				hash = hash ^ this.enumerationId.GetHashCode();
			}
			return hash;
		}

		#endregion

		#region ToString and FromString/SystemMethods

		/// <summary>
		/// Storage forms are: '#' plus the enumeration id, '[id]' for List, '*id' for Id, '*[id]'
		/// for IdList, the bare entity id for Object, and the kind name otherwise. FromStorage
		/// reads them back and depends on these forms staying distinct.
		/// </summary>
		[ToStorage]
		public string ToStorage() {
			switch (kind) {
				case DataTypeKind.Enumeration:
					return string.Format("#{0}", enumerationId);
				case DataTypeKind.Object:
					// Object has no marker. FromStorage recognises it only by a '.' in the text,
					// so this form relies on the entity identifier's text containing one.
					return entityId.ToString();
				case DataTypeKind.List:
					return string.Format("[{0}]", entityId);
				case DataTypeKind.Id:
					return string.Format("*{0}", entityId);
				case DataTypeKind.IdList:
					return string.Format("*[{0}]", entityId);
			}
			// Kinds without identifiers are stored as their enum member name, so renaming a
			// DataTypeKind member stops older stored text from being read.
			return kind.ToString();
		}

		/// <summary>
		/// Null or empty text throws ArgumentException. The forms are tested in a fixed order: '#',
		/// then '*', then a bracketed list, then a '.' for an object, and only then a kind name.
		/// </summary>
		[FromStorage]
		public static DataType FromStorage(string text) {
			if (string.IsNullOrEmpty(text)) {
				throw new ArgumentException("text cannot be null or empty");
			}
			if (text[0] == '#') {
				return DataType.FromEnumerationId(EnumerationIdentifier.FromString(text.Substring(1)));
			} else if (text[0] == '*') {
				// This is checked before the plain Id case so that '*[X]' becomes an IdList of X
				// rather than an Id of '[X]'. Substring(2, Length - 3) drops '*[' and ']': for
				// '*[A.B]' (length 6) it takes the 3 characters 'A.B'.
				if (text[1] == '[' && text[text.Length - 1] == ']') {
					return new DataType(EntityIdentifier.FromString(text.Substring(2, text.Length - 3)), DataTypeKind.IdList);
				}
				return new DataType(EntityIdentifier.FromString(text.Substring(1, text.Length - 1)), DataTypeKind.Id);
			} else if (text[0] == '[' && text[text.Length - 1] == ']') {
				// Strips the brackets: for '[A.B]' (length 5), Substring(1, 3) gives 'A.B'.
				return DataType.List(EntityIdentifier.FromString(text.Substring(1, text.Length - 1 - 1)));
			} else if (text.Contains(".")) {
				return DataType.Object(EntityIdentifier.FromString(text));
			} else {
				// Enum.Parse is case-sensitive here and also accepts a numeric string as the
				// member with that value. Any parse failure is rethrown as
				// InvalidOperationException naming the text.
				try {
					return new DataType((DataTypeKind)Enum.Parse(typeof(DataTypeKind), text));
				} catch {
					throw new InvalidOperationException(string.Format("Unknown data type '{0}'.", text));
				}
			}
		}

		/// <summary>
		/// Returns a string representation of this DataType object.
		/// </summary>
		public override string ToString() {
			// Defaults to the form that includes module names.
			return ToString(true);
		}

		/// <summary>
		/// Returns a string representation of this DataType object, including or excluding module names.
		/// </summary>
		public string ToString(bool showModuleNames) {
			// showModuleNames chooses between the identifier's full text and just its Name. Kinds
			// without identifiers use the kind's caption, which ignores the flag.
			switch (kind) {
				case DataTypeKind.Enumeration:
					return "Enumeration " + (showModuleNames ? enumerationId.ToString() : enumerationId.Name);
				case DataTypeKind.AnyEnumeration:
					return "Any enumeration";
				case DataTypeKind.AnyList:
					return "Any list";
				case DataTypeKind.AnyObject:
					return "Any object";
				case DataTypeKind.Object:
					return showModuleNames ? entityId.ToString() : entityId.Name;
				case DataTypeKind.List:
					return "List of " + (showModuleNames ? entityId.ToString() : entityId.Name);
				case DataTypeKind.Id:
					return "Reference to " + (showModuleNames ? entityId.ToString() : entityId.Name);
				case DataTypeKind.IdList:
					return "List of references to " + (showModuleNames ? entityId.ToString() : entityId.Name);
			}

			return EnumUtil.GetCaption(kind);
		}

		/// <summary>
		/// Objects and lists use the entity name, with 'List' appended for lists, so an entity
		/// named Order gives 'Order' or 'OrderList'. Every other kind, Id and IdList included,
		/// gives the first letter of the kind name, so Integer and Id both give 'I'.
		/// </summary>
		public string ToParameterName() {
			if (IsObjectOrList) {
				string parameterNameBase = this.EntityId.Name;
				if (IsList) {
					parameterNameBase += "List";
				}
				return parameterNameBase;
			} else {
				return this.Kind.ToString()[0].ToString();
			}
		}

		#endregion

		#region Compatibility

		/// <summary>
		/// Lists the actual kinds accepted where expectedKind is expected. Widening goes one way
		/// only: Integer and Float fit Decimal, but Decimal fits neither Float nor Integer.
		/// </summary>
		public static IEnumerable<DataTypeKind> GetCompatibleKinds(DataTypeKind expectedKind) {
			//The following constructions are compatible when the expected type is ...
			switch (expectedKind) {
				//...decimal: decimal, integer, float
				case DataTypeKind.Decimal:
					return new[] { DataTypeKind.Decimal, DataTypeKind.Integer, DataTypeKind.Float };
				//...float: float, integer
				case DataTypeKind.Float:
					return new[] { DataTypeKind.Float, DataTypeKind.Integer };
				//...optional datetime/decimal/float/integer: the kinds accepted by their non-optional counterparts + empty
				case DataTypeKind.OptionalDateTime:
				case DataTypeKind.OptionalInteger:
				case DataTypeKind.OptionalDecimal:
				case DataTypeKind.OptionalFloat:
					// Recurses on the non-optional kind and adds Empty, so OptionalDecimal accepts
					// Decimal, Integer, Float and Empty.
					return GetCompatibleKinds(StripOptionality(expectedKind)).Concat(new[] { DataTypeKind.Empty });
				//...Id: Id, Object
				case DataTypeKind.Id:
					return new[] { DataTypeKind.Id, DataTypeKind.Object };
				//...IdList: IdList, List
				case DataTypeKind.IdList:
					return new[] { DataTypeKind.IdList, DataTypeKind.List };
				//...other: the expectedKind.
				default:
					return new[] { expectedKind };
			}
		}

		/// <summary>
		/// Accepts only the four optional kinds. GetCompatibleKinds calls this just for those.
		/// </summary>
		private static DataTypeKind StripOptionality(DataTypeKind optionalDataTypeKind) {
			switch (optionalDataTypeKind) {
				case DataTypeKind.OptionalDecimal:
					return DataTypeKind.Decimal;
				case DataTypeKind.OptionalFloat:
					return DataTypeKind.Float;
				case DataTypeKind.OptionalInteger:
					return DataTypeKind.Integer;
				case DataTypeKind.OptionalDateTime:
					return DataTypeKind.DateTime;
				default:
					throw new ArgumentException(string.Format("DataTypeKind {0} cannot be stripped, because it does not contain an optional type", optionalDataTypeKind));
			}
		}

		/// <summary>
		/// Indicates whether this type can be used as the specified type, e.g. whether this type is the same or a specialization.
		/// </summary>
		/// <param name="context">The context used to resolve entities.</param>
		/// <param name="expectedType">The type that is expected.</param>
		[Pure]
		public bool CanBeUsedAs(IHasContext context, DataType expectedType) {
			// An Unknown actual type is accepted against every expected type, Void included.
			if (IsUnknown) {
				return true;
			}
			// Empty fits every expected type except Boolean, and this is decided before any kind
			// comparison.
			if (IsEmpty && expectedType.CanBeEmpty) {
				return true;
			}
			// The kind must be compatible first, because the identifier checks below assume it.
			if (!GetCompatibleKinds(expectedType.Kind).Contains(this.kind)) {
				return false;
			}
			// Enumerations must name the same enumeration, not merely be compatible in kind.
			if (this.kind == DataTypeKind.Enumeration) {
				return this.EnumerationId.Equals(expectedType.EnumerationId);
			}
			// Entity-bearing kinds match when the actual entity is the expected one or a
			// specialization of it. If either entity cannot be resolved in the project, the check
			// falls through and the type is accepted. The context is needed only on this path.
			if (IsObjectOrListOrIds) {
				IProject project = context.GetProject();
				var entity = project.Resolve<IEntity>(this.entityId);
				var expectedEnitity = project.Resolve<IEntity>(expectedType.entityId);
				if (entity != null && expectedEnitity != null) {
					return entity.IsSpecializationOf(expectedEnitity);
				}
			}
			return true;
		}

		/// <summary>
		/// Same mapping as FromRangeKind, but returns the shared instance. Non-range types,
		/// including those with identifiers, are returned unchanged.
		/// </summary>
		public DataType ToSingle() {
			switch (Kind) {
				case DataTypeKind.DecimalRange:
					return DataType.Decimal;
				case DataTypeKind.FloatRange:
					return DataType.Float;
				case DataTypeKind.IntegerRange:
					return DataType.Integer;
				case DataTypeKind.DateTimeRange:
					return DataType.DateTime;
				default:
					return this;
			}
		}

		#endregion

		#region Usages

		/// <summary>
		/// Reports both identifiers. At most one is set, and both are null for kinds without an
		/// identifier.
		/// </summary>
		public void CollectUsages(IDocumentObject obj, UsagesInfo usages, string propertyName = "") {
			usages.AddUsage(obj, enumerationId, propertyName);
			usages.AddUsage(obj, entityId, propertyName);
		}

		#endregion
	}
}
