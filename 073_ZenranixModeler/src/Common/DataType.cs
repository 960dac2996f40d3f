using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common {
	/// <summary>
	/// Converting to string gives the localized display text from DataType.ToString(), not the
	/// storage text.
	/// </summary>
	public class DataTypeTypeConverter : System.ComponentModel.TypeConverter {
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string)) {
				return value.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}    

	[System.ComponentModel.TypeConverter(typeof(DataTypeTypeConverter))]
    public struct DataType {
        public const string UNKNOWN_TYPE = "(Not set)";
        public const string NULL_VALUE = "(empty)";
		public const string TRUE_VALUE = "true";
		public const string FALSE_VALUE = "false";


		private readonly DataTypeKind kind;
		private readonly EnumerationIdentifier enumerationId;
		private readonly EntityIdentifier entityId;

		private DataType(DataTypeKind kind) {
			this.kind = kind;
			this.enumerationId = null;
			this.entityId = null;
		}

		/// <summary>
		/// Enumeration types always carry a non-null enumerationId and a null entityId.
		/// </summary>
		private DataType(EnumerationIdentifier enumerationId) {
			if (enumerationId == null) {
				throw new ArgumentNullException(nameof(enumerationId));
			}
			this.kind = DataTypeKind.Enumeration;
			this.enumerationId = enumerationId;
			this.entityId = null;
		}

		/// <summary>
		/// The kind is not checked here. The callers pass only Object, List, Id or IdList.
		/// </summary>
		private DataType(EntityIdentifier entityId, DataTypeKind kind) {
			if (entityId == null) {
				throw new ArgumentNullException(nameof(entityId));
			}
			this.kind = kind;
			this.enumerationId = null;
			this.entityId = entityId;
		}

		/// <summary>
		/// Every kind that needs no identifier gets one shared instance. Equality is by value
		/// either way.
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
			AnyObjectList = new DataType(DataTypeKind.AnyObjectList);
			OptionalDateTime = new DataType(DataTypeKind.OptionalDateTime);
			OptionalInteger = new DataType(DataTypeKind.OptionalInteger);
			OptionalDecimal = new DataType(DataTypeKind.OptionalDecimal);
			OptionalFloat = new DataType(DataTypeKind.OptionalFloat);
		}

		/// <summary>
        /// Gets the kind of this data type.
        /// </summary>
        public DataTypeKind Kind {
			get { return kind; }
        }

		public EnumerationIdentifier EnumerationId {
			get { return enumerationId; }
		}

		public EntityIdentifier EntityId {
			get { return entityId; }
		}

		/// <summary>
		/// Gets a value indicating whether this data type is known (i.e. <see cref="Kind" /> is not <see cref="DataTypeKind.Unknown"/>).
		/// </summary>
		public bool IsKnown {
			get { return Kind != DataTypeKind.Unknown; }
		}

        /// <summary>
		/// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.Unknown"/>.
        /// </summary>
        public bool IsUnknown {
			get { return Kind == DataTypeKind.Unknown; }
        }

        /// <summary>
        /// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.Empty"/>.
        /// </summary>
        public bool IsEmpty {
			get { return Kind == DataTypeKind.Empty; }
        }

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.Boolean"/>.
		/// </summary>
		public bool IsBoolean {
			get { return Kind == DataTypeKind.Boolean; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.Binary"/>.
		/// </summary>
		public bool IsBinary {
			get { return Kind == DataTypeKind.Binary; }
		}


		/// <summary>
		/// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.Void"/>.
		/// </summary>
		public bool IsVoid {
			get { return Kind == DataTypeKind.Void; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.Id"/>.
		/// </summary>
		public bool IsId {
			get { return Kind == DataTypeKind.Id; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.IdList"/>.
		/// </summary>
		public bool IsIdList {
			get { return Kind == DataTypeKind.IdList; }
		}


		/// <summary>
		/// Gets a value indicating whether the kind of this data type is <see cref="DataTypeKind.Enumeration"/>.
		/// </summary>
		public bool IsEnumeration {
			get { return Kind == DataTypeKind.Enumeration; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type represents any value type.
		/// </summary>
		public bool IsValue {
			// True for Empty and for the object, list and range kinds as well, not only
			// primitives.
			get { return !IsVoid && !IsUnknown; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type represents primitive data (one of the predefined primitive types, and enumeration values).
		/// </summary>
		public bool IsPrimitive {
			// Excludes ranges, optional kinds and the Any kinds.
			get {
				return
					Kind == DataTypeKind.Boolean ||
					Kind == DataTypeKind.Binary ||
					Kind == DataTypeKind.Integer ||
					Kind == DataTypeKind.Float ||
					Kind == DataTypeKind.Decimal ||
					Kind == DataTypeKind.DateTime ||
					Kind == DataTypeKind.String ||
					Kind == DataTypeKind.Enumeration;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is a range.
		/// </summary>
		public bool IsRange {
			get { return Kind == DataTypeKind.IntegerRange ||
						 Kind == DataTypeKind.FloatRange ||
						 Kind == DataTypeKind.DecimalRange ||
						 Kind == DataTypeKind.DateTimeRange; }
		}

        /// <summary>
        /// Gets a value indicating whether the kind of this data type is numeric.
        /// </summary>
        public bool IsNumeric {
			get { return Kind == DataTypeKind.Integer || Kind == DataTypeKind.Float || Kind == DataTypeKind.Decimal; }
        }

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is an Object or a List.
		/// </summary>
		public bool IsObjectOrList {
			get { return IsObject || IsList; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is an Object, List of Ids.
		/// </summary>
		public bool IsObjectOrListOrIds {
			get { return IsObject || IsList || IsId || IsIdList; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is an Object.
		/// </summary>
		public bool IsObject {
			get { return Kind == DataTypeKind.Object; }
		}

		/// <summary>
		/// Gets a value indicating whether this data type is an object of any type.
		/// </summary>
		public bool IsAnyObject {
			get { return Kind == DataTypeKind.AnyObject; }
		}

		/// <summary>
		/// Gets a value indicating whether the kind of this data type is a List.
		/// </summary>
		public bool IsList {
			get { return Kind == DataTypeKind.List; }
		}

		/// <summary>
		/// Gets a value indicating whether this data type is a list of any type.
		/// </summary>
		public bool IsAnyList {
			get { return Kind == DataTypeKind.AnyList; }
		}

		/// <summary>
		/// Gets a value indicating whether this data type supports being empty.
		/// </summary>
		public bool CanBeEmpty => Kind != DataTypeKind.Boolean;


		/// <summary>
		/// Gets the unknown type.
		/// </summary>
		public static DataType Unknown { get; set; }

		/// <summary>
		/// Gets the empty type.
		/// </summary>
		public static DataType Empty { get; }

		/// <summary>
		/// Gets the void type (return value of an action that doesn't return a result).
		/// </summary>
		public static DataType Void { get; }

		/// <summary>
		/// Gets the boolean type.
		/// </summary>
		public static DataType Boolean { get; }

        /// <summary>
        /// Gets the binary type.
        /// </summary>
        public static DataType Binary { get; }

        /// <summary>
        /// Gets the integer type.
        /// </summary>
        public static DataType Integer { get; }

		/// <summary>
		/// Gets the integer range type.
		/// </summary>
		public static DataType IntegerRange { get; }


		/// <summary>
		/// Gets the float type.
		/// </summary>
		public static DataType Float { get; }

		/// <summary>
		/// Gets the float range type.
		/// </summary>
		public static DataType FloatRange { get; }


		/// <summary>
		/// Gets the decimal type.
		/// </summary>
		public static DataType Decimal { get; }

		/// <summary>
		/// Gets the decimal range type.
		/// </summary>
		public static DataType DecimalRange { get; }


		/// <summary>
		/// Gets the datetime type.
		/// </summary>
		public static DataType DateTime { get; }

		/// <summary>
		/// Gets the datetime range type.
		/// </summary>
		public static DataType DateTimeRange { get; }


		/// <summary>
        /// Gets the string type.
        /// </summary>
        public static DataType String { get; }

		/// <summary>
		/// Gets the type for any enumeration.
		/// </summary>
		public static DataType AnyEnumeration { get; }

		/// <summary>
		/// Gets the type for any list.
		/// </summary>
		public static DataType AnyList { get; }

		/// <summary>
		/// Gets the type for any object.
		/// </summary>
		public static DataType AnyObject { get; }

		/// <summary>
		/// Gets the type for any object list.
		/// </summary>
		public static DataType AnyObjectList { get; }

		/// <summary>
		/// Returns the type for optional DateTime
		/// </summary>
		public static DataType OptionalDateTime { get; }

		/// <summary>
		/// Returns the type for optional Integer
		/// </summary>
		public static DataType OptionalInteger { get; }

		/// <summary>
		/// Returns the type for optional Decimal
		/// </summary>
		public static DataType OptionalDecimal { get; }

		/// <summary>
		/// Returns the type for optional Float
		/// </summary>
		public static DataType OptionalFloat { get; }

		/// <summary>
		/// Creates a data type that represents the enumeration with the specified identifier.
		/// </summary>
		public static DataType FromEnumerationId(EnumerationIdentifier enumerationId) {
			return new DataType(enumerationId);
		}

		/// <summary>
		/// Creates a data type that represents the enumeration.
		/// </summary>
		public static DataType FromEnumeration(IEnumeration enumeration) {
			return new DataType(enumeration.Identifier);
		}

		/// <summary>
		/// Creates a data type that represents an object.
		/// </summary>
		public static DataType Object(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.Object);
		}

		/// <summary>
		/// Creates a data type that represents an object of the specified entity.
		/// </summary>
		public static DataType Object(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.Object);
		}

		/// <summary>
		/// Creates a data type that represents a reference to an object of the specified entity.
		/// </summary>
		public static DataType Id(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.Id);
		}

		/// <summary>
		/// Creates a data type that represents a reference to an object of the specified entity.
		/// </summary>
		public static DataType Id(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.Id);
		}

		/// <summary>
		/// Creates a data type that represents an object list of objects of the specified entity.
		/// </summary>
		public static DataType List(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.List);
		}

		/// <summary>
		/// Creates a data type that represents an object list of objects of the specified entity.
		/// </summary>
		public static DataType List(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.List);
		}
		/// <summary>
		/// Creates a data type that represents an id list of objects of the specified entity.
		/// </summary>
		public static DataType IdList(IEntity entity) {
			return new DataType(entity.Identifier, DataTypeKind.IdList);
		}

		/// <summary>
		/// Creates a data type that represents an id list of objects of the specified entity.
		/// </summary>
		public static DataType IdList(EntityIdentifier entityId) {
			return new DataType(entityId, DataTypeKind.IdList);
		}

		/// <summary>
		/// Creates a data type that represents a value of the specified attribute type.
		/// </summary>
		public static DataType FromAttribute(IAttr attribute) {
			if (attribute == null) {
				return DataType.Unknown;
			}

			return attribute.Type.GetDataType();
		}

		/// <summary>
		/// Returns a data type that is equal to the specified data type.
		/// </summary>
		public static DataType FromDataType(DataType other) {
			// Round-trips through storage text, so the result equals other in kind and
			// identifiers.
			return FromStorage(other.ToStorage());
		}

		/// <summary>
		/// Returns a data type for the specified kind of data.
		/// </summary>
		/// <exception cref="InvalidOperationException"><paramref name="kind"/> cannot be represented without an identifier, e.g. enumeration or object.</exception>
		public static DataType FromKind(DataTypeKind kind) {
			switch (kind) {
				case DataTypeKind.Unknown:
					return Unknown;
				case DataTypeKind.Void:
					return Void;
				case DataTypeKind.Empty:
					return Empty;
				case DataTypeKind.Boolean:
					return Boolean;
				case DataTypeKind.Binary:
					return Binary;

				case DataTypeKind.Integer:
					return Integer;
				case DataTypeKind.IntegerRange:
					return IntegerRange;

				case DataTypeKind.Float:
					return Float;
				case DataTypeKind.FloatRange:
					return FloatRange;

				case DataTypeKind.Decimal:
					return Decimal;
				case DataTypeKind.DecimalRange:
					return DecimalRange;

				case DataTypeKind.DateTime:
					return DateTime;
				case DataTypeKind.DateTimeRange:
					return DateTimeRange;

				case DataTypeKind.String:
					return String;

				case DataTypeKind.Enumeration:
				case DataTypeKind.Object:
				case DataTypeKind.List:
				case DataTypeKind.Id:
				case DataTypeKind.IdList:
					// These kinds need an enumeration or entity identifier. Use the factory
					// methods instead.
					throw new InvalidOperationException( $"Cannot create a data type of kind {kind} without an identifier.");

				case DataTypeKind.AnyEnumeration:
					return AnyEnumeration;
				case DataTypeKind.AnyList:
					return AnyList;
				case DataTypeKind.AnyObject:
					return AnyObject;
				case DataTypeKind.AnyObjectList:
					return AnyObjectList;
				case DataTypeKind.OptionalDateTime:
					return OptionalDateTime;
				case DataTypeKind.OptionalInteger:
					return OptionalInteger;
				case DataTypeKind.OptionalDecimal:
					return OptionalDecimal;
				case DataTypeKind.OptionalFloat:
					return OptionalFloat;
				default:
					// Any kind not listed above throws ArgumentOutOfRangeException.
					throw new ArgumentOutOfRangeException("kind");
			}
		}

		/// <summary>
		/// Maps a range kind to its element kind. Every other kind is returned unchanged.
		/// </summary>
		public static DataTypeKind FromRangeKind(DataTypeKind kind) {
			switch (kind) {
				case DataTypeKind.IntegerRange:  return DataTypeKind.Integer;
				case DataTypeKind.FloatRange:    return DataTypeKind.Float;
				case DataTypeKind.DecimalRange:  return DataTypeKind.Decimal;
				case DataTypeKind.DateTimeRange: return DataTypeKind.DateTime;
				default: return kind;
			}
		}

		/// <summary>
		/// Compares kind and both identifiers. GetHashCode XORs the same fields, so equal values
		/// hash equally.
		/// </summary>
		public bool Equals(DataType other) {
			if (Kind != other.Kind) return false;

			if (!object.Equals(entityId, other.entityId))
				return false;
			if (!object.Equals(enumerationId, other.enumerationId)) return false;

			return true;
		}

		public static bool operator ==(DataType left, DataType right) {
			return left.Equals(right);
		}

		public static bool operator !=(DataType left, DataType right) {
			return !left.Equals(right);
		}

		public override bool Equals(object obj) {
			if (!(obj is DataType)) return false;

			DataType other = (DataType)obj;
			return Equals(other);
		}

		public override int GetHashCode() {
			int hashCode = Kind.GetHashCode();
			if (entityId != null)
				hashCode ^= entityId.GetHashCode();
			if (enumerationId != null)
				hashCode ^= enumerationId.GetHashCode();
			return hashCode;
		}

		[ToStorage]
		public string ToStorage() {
			switch (Kind) {
				case DataTypeKind.Enumeration: return string.Format("#{0}", enumerationId);
				case DataTypeKind.Object: return entityId.ToString();
				case DataTypeKind.List: return string.Format("[{0}]", entityId);
				case DataTypeKind.Id: return string.Format("*{0}", entityId);
				case DataTypeKind.IdList: return string.Format("*[{0}]", entityId);

				default:
					return Kind.ToString();
			}
		}

		[FromStorage]
		public static DataType FromStorage(string text) {
			if (string.IsNullOrEmpty(text)) {
				throw new ArgumentException("text cannot be null or empty");
			}

			// Storage grammar: "#X" is an enumeration, "*[X]" an id list, "*X" an id, "[X]" a
			// list, dotted text an object, and anything else a kind name. The '*' test must run
			// before the '[' test, and both before the dot test, because wrapped identifiers
			// contain dots too.
			if (text[0] == '#') {
				return new DataType(EnumerationIdentifier.FromString(text.Substring(1)));
			} else if (text[0] == '*') {
				// Worked example: "*[A.B]" has length 6, so Substring(2, 3) gives "A.B" and the
				// result is an IdList.
				if (text[1] == '[' && text[text.Length - 1] == ']')
					return new DataType(EntityIdentifier.FromString(text.Substring(2, text.Length - 3)), DataTypeKind.IdList);
				else
					return new DataType(EntityIdentifier.FromString(text.Substring(1, text.Length - 1)), DataTypeKind.Id);
			}
			else if (text[0] == '[' && text[text.Length - 1] == ']') {
				return new DataType(EntityIdentifier.FromString(text.Substring(1, text.Length - 2)), DataTypeKind.List);
			} else if (text.Contains(".")) {
				return new DataType(EntityIdentifier.FromString(text), DataTypeKind.Object);
			}

			try {
				// Kind names contain no dot, so they end up here. Enum.Parse is case-sensitive,
				// and any failure is rethrown as InvalidOperationException naming the text.
				return new DataType((DataTypeKind)Enum.Parse(typeof(DataTypeKind), text));
			} catch {
				throw new InvalidOperationException("Unknown data type '" + text + "'.");
			}
		}

		public override string ToString() {
			return ToString(true);
		}

		/// <summary>
		/// With includeEntity false only the kind is shown, without the entity or enumeration it
		/// refers to.
		/// </summary>
		public string ToString(bool showModuleNames = true, bool includeEntity = true) {
			if (!includeEntity)
				return (string) LocalizedEnumUtil.GetLocalizedCaption<DataTypeKind>(Kind);
			switch (Kind) {
				case DataTypeKind.Enumeration:
					// showModuleNames selects the full identifier text or only the bare name.
					return Localizations.I18n("Enumeration {0}", showModuleNames ? enumerationId.ToString() : enumerationId.Name);
				case DataTypeKind.AnyEnumeration:
					return Localizations.I18n("Any enumeration");
				case DataTypeKind.AnyList:
					return Localizations.I18n("Any list");
				case DataTypeKind.AnyObject:
					return Localizations.I18n("Any object");
				case DataTypeKind.Object:
					return showModuleNames ? entityId.ToString() : entityId.Name;
				case DataTypeKind.List:
					return Localizations.I18n("List of {0}", showModuleNames ? entityId.ToString() : entityId.Name);
				case DataTypeKind.Id:
					return Localizations.I18n("Reference to {0}", showModuleNames ? entityId.ToString() : entityId.Name);
				case DataTypeKind.IdList:
					return Localizations.I18n("List of references to {0}", showModuleNames ? entityId.ToString() : entityId.Name);
				default:
					// All remaining kinds show the localized caption of the kind.
					return (string) LocalizedEnumUtil.GetLocalizedCaption<DataTypeKind>(Kind);
			}
		}

		public string ToParameterName() {
			if (IsObjectOrList) {
				// Example: a list of an entity named Order gives "OrderList", and the object type
				// gives "Order".
				var result = EntityId.Name;
				if (IsList) {
					result = result + "List";
				}

				return result;
			}

			// Example: Integer gives "I" and String gives "S". Id and IdList are not covered by
			// IsObjectOrList, so they also fall back to their first letter.
			return Kind.ToString()[0].ToString();
		}

		public static IEnumerable<DataTypeKind> GetCompatibleKinds(DataTypeKind expectedKind) {
			switch (expectedKind) {
				case DataTypeKind.Decimal:
					return new[] { DataTypeKind.Decimal, DataTypeKind.Integer, DataTypeKind.Float };

				case DataTypeKind.Float:
					return new[] { DataTypeKind.Float, DataTypeKind.Integer };

				case DataTypeKind.OptionalDateTime:
				case DataTypeKind.OptionalInteger:
				case DataTypeKind.OptionalDecimal:
				case DataTypeKind.OptionalFloat:
					var optionalDataTypeKind = StripOptionality(expectedKind);
					// Example: OptionalDecimal yields Decimal, Integer, Float, then Empty.
					return GetCompatibleKinds(optionalDataTypeKind).Concat(new[] { DataTypeKind.Empty });

				case DataTypeKind.Id:
					// An Object can stand in for an Id, and a List for an IdList. The reverse is
					// not allowed.
					return new[] { DataTypeKind.Id, DataTypeKind.Object };

				case DataTypeKind.IdList:
					return new[] { DataTypeKind.IdList, DataTypeKind.List };
				default:
					return new[] { expectedKind };
			}
		}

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
					throw new ArgumentException($"DataTypeKind {optionalDataTypeKind} cannot be stripped, because it does not contain an optional type");
			}
		}
		/// <summary>
		/// Returns a value indicating whether this type can be used as a value of the specified type.
		/// </summary>
		[Pure]
		public bool CanBeUsedAs(IHasContext context, DataType expectedType) {
			// Unknown is accepted for any expected type.
			if (IsUnknown) {
				return true;
			}

			// This check runs before the kind list because Empty appears in GetCompatibleKinds
			// only for the optional kinds. Here Empty passes for every expected type except
			// Boolean.
			if (IsEmpty && expectedType.CanBeEmpty) {
				return true;
			}

			// Widening applies only one way. Integer can be used where Decimal is expected, but
			// Decimal where Integer is expected returns false.
			if(!GetCompatibleKinds(expectedType.Kind).Contains(this.Kind)) {
				return false;
			}

			if (Kind == DataTypeKind.Enumeration) {
				return EnumerationId.Equals(expectedType.EnumerationId);
			}

			// For objects, lists and ids the actual entity must be the expected entity or a
			// specialization of it. If either entity does not resolve in the project, the type is
			// accepted.
			if (IsObjectOrListOrIds) {
				IProject project = context.GetProject();
				var actualEntity = project.Resolve<IEntity>(this.entityId);
				var expectedEntity = project.Resolve<IEntity>(expectedType.entityId);
				// If the entity id could not be resolved the type is probably to be something else than
				// an entity that is included in this project. There for we can not say if the type
				// is compatible, so we yield true.
				if (actualEntity != null && expectedEntity != null) {
					return actualEntity.IsSpecializationOf(expectedEntity);
				}
			}

			return true;
		}

		/// <summary>
		/// In general, returns the same object. In case of range types it returns the single type
		/// </summary>
		public DataType ToSingle() {
			switch (Kind) {
				case DataTypeKind.DecimalRange:
					return Decimal;
				case DataTypeKind.FloatRange:
					return Float;
				case DataTypeKind.IntegerRange:
					return Integer;
				case DataTypeKind.DateTimeRange:
					return DateTime;
				default:
					return this;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage, IDocumentObject obj, string propertyName = "") {
			// Both identifiers are passed on every call. For a given kind at least one of them is
			// null.
			addUsage(obj, enumerationId, propertyName);
			addUsage(obj, entityId, propertyName);
		}

		public bool MatchesAttributeType(Type attributeType) {
			if (attributeType != null) {
				// AutoNumber and Long also map to Integer, and HashedString maps to String.
				if (attributeType == typeof(AutoNumberAttributeType)) return Kind == DataTypeKind.Integer;
				if (attributeType == typeof(BinaryAttributeType)) return Kind == DataTypeKind.Binary;
				if (attributeType == typeof(BooleanAttributeType)) return Kind == DataTypeKind.Boolean;
				if (attributeType == typeof(DateTimeAttributeType)) return Kind == DataTypeKind.DateTime;
				if (attributeType == typeof(DecimalAttributeType)) return Kind == DataTypeKind.Decimal;
				if (attributeType == typeof(EnumerationAttributeType)) return Kind == DataTypeKind.Enumeration;
				if (attributeType == typeof(HashedStringAttributeType)) return Kind == DataTypeKind.String;
				if (attributeType == typeof(IntegerAttributeType)) return Kind == DataTypeKind.Integer;
				if (attributeType == typeof(LongAttributeType)) return Kind == DataTypeKind.Integer;
				if (attributeType == typeof(StringAttributeType)) return Kind == DataTypeKind.String;
			}
			return false;
		}

		public AttributeTypeKind GetMatchingAttributeTypeKind() {
			switch (Kind) {
				case DataTypeKind.Integer: return AttributeTypeKind.Integer;
				case DataTypeKind.Binary: return AttributeTypeKind.Binary;
				case DataTypeKind.Boolean: return AttributeTypeKind.Boolean;
				case DataTypeKind.DateTime: return AttributeTypeKind.DateTime;
				case DataTypeKind.Decimal: return AttributeTypeKind.Decimal;
				case DataTypeKind.Enumeration: return AttributeTypeKind.Enum;
				case DataTypeKind.String: return AttributeTypeKind.String;
			}
			// Kinds with no attribute counterpart fall back to String.
			return AttributeTypeKind.String;
		}
	}
}
