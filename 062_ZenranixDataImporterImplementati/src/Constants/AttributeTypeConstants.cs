/*
 * Holds, as string constants, the fully qualified class names of the domain-model attribute-type
 * proxies, one per attribute kind.
 */
namespace Zenranix.DataImporter.Implementations.Constants
{
    /// <summary>
    /// Nine constants cover binary, boolean, date-time, decimal, enumeration, hashed string,
    /// integer, long and string; all share one namespace prefix and differ only in the class name.
    /// </summary>
    public static class AttributeTypeConstants
    {
        public const string BINARY_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.BinaryAttributeTypeProxy";
        public const string BOOLEAN_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.BooleanAttributeTypeProxy";
        public const string DATETIME_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.DateTimeAttributeTypeProxy";
        public const string DECIMAL_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.DecimalAttributeTypeProxy";
        public const string ENUMERATION_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.EnumerationAttributeTypeProxy";
        /// <summary>
        /// The constant is named HASHED, while the class it names is
        /// HashedStringAttributeTypeProxy.
        /// </summary>
        public const string HASHED_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.HashedStringAttributeTypeProxy";
        public const string INTEGER_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.IntegerAttributeTypeProxy";
        public const string LONG_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.LongAttributeTypeProxy";
        public const string STRING_ATTRIBUTE_TYPE_PROXY = "Zenranix.Modeler.ExtensionLoader.ModelProxies.DomainModels.StringAttributeTypeProxy";
    }
}
