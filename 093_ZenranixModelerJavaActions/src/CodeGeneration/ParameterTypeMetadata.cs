/*
 * Immutable record of how a parameter type appears in generated Java: kind flags, an entity or
 * enumeration name, and the Java and proxy type names. The constructor is private, so instances
 * come only from the five factories. Each factory sets at most one kind flag and fills
 * string.Empty for whichever name does not apply.
 */
namespace Zenranix.Modeler.JavaActions.CodeGeneration {
    public sealed class ParameterTypeMetadata : IParameterTypeMetadata {
        private ParameterTypeMetadata(
            bool isConcreteObject,
            bool isConcreteObjectList,
            bool isParameterizedType,
            string entityName,
            bool isEnumeration,
            string enumerationName,
            string javaType,
            string javaProxyType
        ) {
            IsConcreteObject = isConcreteObject;
            IsConcreteObjectList = isConcreteObjectList;
            IsParameterizedType = isParameterizedType;
            EntityName = entityName;
            IsEnumeration = isEnumeration;
            EnumerationName = enumerationName;
            JavaType = javaType;
            JavaProxyType = javaProxyType;
        }

        /// <summary>
        /// Single entity object: carries the entity name, and IsConcreteObjectList stays false so
        /// it stays apart from the list case.
        /// </summary>
        public static IParameterTypeMetadata ConcreteObject(
            string entityName,
            string javaType,
            string javaProxyType
        ) {
            return new ParameterTypeMetadata(
                true,
                false,
                false,
                entityName,
                false,
                string.Empty,
                javaType,
                javaProxyType
            );
        }

        /// <summary>
        /// List of entity objects: same entity name, but only IsConcreteObjectList is set.
        /// </summary>
        public static IParameterTypeMetadata ConcreteObjectList(
            string entityName,
            string javaType,
            string javaProxyType
        ) {
            return new ParameterTypeMetadata(
                false, true, false, entityName, false, string.Empty, javaType, javaProxyType);
        }

        /// <summary>
        /// Parameterized type: it has no entity or enumeration name, so both are empty and only the
        /// two Java names carry information.
        /// </summary>
        public static IParameterTypeMetadata TypedParameter(string javaType, string javaProxyType) {
            return new ParameterTypeMetadata(
                false,
                false,
                true,
                string.Empty,
                false,
                string.Empty,
                javaType,
                javaProxyType
            );
        }

        /// <summary>
        /// Enumeration: only EnumerationName is filled, and EntityName stays empty.
        /// </summary>
        public static IParameterTypeMetadata Enum(
            string enumerationName,
            string javaType,
            string javaProxyType
        ) {
            return new ParameterTypeMetadata(
                false, false, false, string.Empty, true, enumerationName, javaType, javaProxyType);
        }

        /// <summary>
        /// All flags are false and both names are empty, so this is the kind that matches none of
        /// the checks above.
        /// </summary>
        public static IParameterTypeMetadata Basic(string javaType, string javaProxyType) {
            return new ParameterTypeMetadata(
                false, false, false, string.Empty, false, string.Empty, javaType, javaProxyType);
        }

        public bool IsConcreteObject { get; }

        public bool IsConcreteObjectList { get; }

        public bool IsParameterizedType { get; }

        public string EntityName { get; }

        public bool IsEnumeration { get; }

        public string EnumerationName { get; }

        public string JavaType { get; }

        public string JavaProxyType { get; }
    }
}
