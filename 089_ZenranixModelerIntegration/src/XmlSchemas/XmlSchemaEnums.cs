/*
 * Three enums that XmlSchemaUtil maps schema values onto: attribute use, derivation method, and a
 * small set of primitive types that is stored as a model enum.
 */
using System;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    public enum SchemaAttributeUse
    {
        Optional,
        Required,
        Prohibited
    }
    public enum SchemaTypeDerivationMethod
    {
        Extension,
        Restriction
    }

    [Zenranix.Modeler.Storage.ModelEnum("XmlSchemas", "XmlPrimitiveType")]
    public enum XmlPrimitiveType
    {
        Unknown,
        Boolean,
        Date,
        Time,
        DateTime,
        Float,
        Integer,
        Binary,
        String,
        AnyType
    }
}
