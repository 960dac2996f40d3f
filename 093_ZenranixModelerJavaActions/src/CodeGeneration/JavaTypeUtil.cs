/*
 * Converts a code action MxType into the Java type name written into generated action code. Fixed
 * types map through JavaTypeNameUtil. IntegerType becomes Long, not Integer, and FloatType becomes
 * Double. For entities, enumerations and lists, useProxyType chooses between the resolved proxy
 * names and the generic IZenranixObject or String forms. Any unlisted type throws
 * ArgumentException.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using ConcreteEntityType = Zenranix.Modeler.CodeActions.ConcreteEntityType;
using EnumerationType = Zenranix.Modeler.CodeActions.EnumerationType;
using ListType = Zenranix.Modeler.CodeActions.ListType;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    public static class JavaTypeUtil
    {
        /// <summary>
        /// useProxyType picks generated proxy classes for entities, enumerations and entity lists;
        /// without it they become IZenranixObject or String.
        /// </summary>
        public static string ToJavaTypeName(this MxType mxType, bool useProxyType)
        {
            // Type patterns with a discard match on the runtime type only, and each case returns,
            // so the order matters only if a value could match more than one case.
            switch (mxType)
            {
                case BooleanType _:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Boolean);
                case ConcreteEntityType entityType:
                    return GetConcreteEntityTypeName(entityType, useProxyType);
                case DateTimeType _:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Date);
                case DecimalType _:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.BigDecimal);
                case EnumerationType enumerationType:
                    return GetEnumerationTypeName(enumerationType, useProxyType);
                case FloatType _:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Double);
                case IntegerType _:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Long);
                case ListType listType:
                    return GetListTypeName(listType, useProxyType);
                case ParameterizedEntityType _:
                    // Left as a simple name, so the generated file must import IZenranixObject.
                    return "IZenranixObject";
                case StringType _:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String);
                case VoidType _:
                    return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Void);
                default:
                    throw new ArgumentException($"Invalid MxType value passed: {mxType}", nameof(mxType));
            }
        }

        private static string GetConcreteEntityTypeName(ConcreteEntityType concreteEntityType, bool useProxyType)
        {
            // This returns a simple name rather than a qualified one, so callers rely on the
            // IZenranixObject import.
            if (!useProxyType)
            {
                return "IZenranixObject";
            }

            // The entity id is resolved against the type itself to obtain the entity whose proxy
            // name is used.
            var entity = concreteEntityType.EntityId.Resolve(concreteEntityType);
            var qualifiedName = CodeGenerationUtil.JavaQualifiedName(entity);
            return qualifiedName;
        }

        /// <summary>
        /// Without proxies, an enumeration travels as its String value name type.
        /// </summary>
        private static string GetEnumerationTypeName(EnumerationType enumerationType, bool useProxyType)
        {
            if (!useProxyType)
            {
                return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String);
            }

            var enumeration = enumerationType.EnumerationId.Resolve(enumerationType);
            var qualifiedName = CodeGenerationUtil.JavaQualifiedName(enumeration);
            return qualifiedName;
        }

        private static string GetListTypeName(ListType listType, bool useProxyType)
        {
            // A typed proxy list needs both a concrete entity parameter and useProxyType; in every
            // other case the list holds IZenranixObject.
            if (listType.Parameter is ConcreteEntityType entityType && useProxyType)
            {
                // Here the id is resolved against the list type, not the parameter type.
                var entity = entityType.EntityId.Resolve(listType);
                var qualifiedName = CodeGenerationUtil.JavaQualifiedName(entity);
                return JavaTypeNameUtil.ListOf(qualifiedName);
            }

            // This case covers parameterized entity parameters and any list when proxies are off.
            return JavaTypeNameUtil.ListOf("IZenranixObject");
        }
    }
}
