/*
 * Validates an import value mapping element, one schema value mapped to an attribute, converter or
 * microflow argument. Schema checks reject repeating schema elements between this value and its
 * parent. CheckInternal then tests attribute membership and writability, type compatibility with
 * or without a converter, the converter's signature, and where keys or arguments may appear.
 * IsMicroflowArgument and CanBeUsedAsKeyOrArgument read the parent object element's microflow call
 * and its ordered children. Every check returns false at the first error.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Value mapping element")]
    [ModelClass("ImportMappings", "ValueMappingElement", SdkName = "ImportMappings$ImportValueMappingElement")]
    public sealed class ImportValueMappingElement : ValueMappingElement
    {
        public override bool IsImport => true;

        /// <summary>
        /// True when any parameter mapping of the parent's microflow call points at this element's
        /// Path, and false when the parent has no such call. This reads DirectParent without a null
        /// test.
        /// </summary>
        public override bool IsMicroflowArgument
        {
            get
            {
                if (DirectParent.MappingMicroflowCall == null)
                {
                    return false;
                }
                foreach (IMappingMicroflowParameter mapping in DirectParent.MappingMicroflowCall.ParameterMappings)
                {
                    if (mapping.ValueElementPath.Equals(Path))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Scans the parent's children in order and returns true only if this element comes before
        /// any object mapping element. For example, with children [value A, object B, value C], A
        /// passes and C fails.
        /// </summary>
        private bool CanBeUsedAsKeyOrArgument()
        {
            foreach (IMappingElement element in DirectParent.Children)
            {
                if (element is IObjectMappingElement)
                    return false;
                if (element == this)
                    return true;
            }
            return false;
        }

        public override bool CheckAgainstSchema(IProblems problems, IElement rootElement)
        {
            // Parameter paths skip every schema check, including the base one.
            if (Path.IsParameterPath)
            {
                // No problems with parameter values
                return true;
            }
            if (!base.CheckAgainstSchema(problems, rootElement))
                return false;
            var element = ElementUtil.FindElement(rootElement, Path);
            // Two separate occurrence checks run: one against the parent's name (CE0255) and one
            // against the parent's schema element found by its path (CE0256).
            var ancestorElement = ElementUtil.GetMultipleAncestorElement(element, DirectParent.Name);
            if (ancestorElement != null)
            {
                problems.AddError(ProblemDescriptions.CE0255__BETWEEN_VALUE_MAPPING_AND_PARENT_MAPPING_SCHEMA_ELEMENT_WITH_WRONG_OCCURRENCE(Name, DirectParent.Name, ancestorElement.Occurrence)).At(this);
                return false;
            }
            var parentElement = ElementUtil.FindElement(rootElement, DirectParent.Path);
            var multipleAncestorElement = ElementUtil.GetMultipleAncestorElement(element, parentElement);
            if (multipleAncestorElement != null)
            {
                problems.AddError(ProblemDescriptions.CE0256__BETWEEN_VALUE_MAPPING_AND_PARENT_ELEMENT_SCHEMA_ELEMENT_WITH_WRONG_OCCURRENCE(Name, parentElement.LocalName, multipleAncestorElement.Occurrence)).At(this);
                return false;
            }
            return true;
        }

        protected override bool CheckInternal(IProblems problems)
        {
            if (!base.CheckInternal(problems))
                return false;
            if (Attribute != null)
            {
                IEntity entity = DirectParent.Entity;
                // The attribute must be among the entity's attributes returned by GetAttributes
                // with these flags, and otherwise CE0226 is reported.
                if (entity != null && entity.GetAttributes(true, true, false).All(a => a != Attribute))
                {
                    problems.AddError(ProblemDescriptions.CE0226__DOES_NOT_CONTAIN(Description.TypeAndName(entity, false, true), Description.TypeAndName(Attribute, true, true))).At(this);
                    return false;
                }
                // Key elements skip the writability check. Only non-key values need a writable
                // attribute.
                if (!IsKey)
                {
                    Result canWriteResult = Attribute.Capabilities.CanWrite;
                    if (!canWriteResult.Successful)
                    {
                        problems.AddError(ProblemDescriptions.CE0257__CANNOT_MAP_TO_BECAUSE_IT(Description.TypeAndName(Attribute, true, true), canWriteResult.ErrorMessage)).At(this);
                        return false;
                    }
                }
                DataType domainType = DataType.FromAttribute(Attribute);
                // Without a converter, the schema type must fit the attribute through CheckType.
                // With a converter, the converter's return type must instead be usable as the
                // attribute's type.
                if (Converter == null)
                {
                    if (!CheckType(domainType, DataType))
                    {
                        problems.AddError(ProblemDescriptions.CE6099__SCHEMA_DATA_TYPE_NOT_COMPATIBLE_WITH_DESCRIPTION_OF_EXPECTED_TYPE(DataType.ToString(), Description.TypeAndName(Attribute, true, true), Description.Type(Attribute.Type, false))).At(this);
                        return false;
                    }
                }
                else
                {
                    DataType returnType = Converter.ReturnType;
                    if (!returnType.CanBeUsedAs(this, domainType))
                    {
                        problems.AddError(ProblemDescriptions.CE0260__CONVERTER_RETURN_TYPE_SHOULD_MATCH_ATTRIBUTE_TYPE_BUT_OF_TYPE(domainType.ToString(), returnType.ToString())).At(this);
                        return false;
                    }
                }
            }
            // These converter checks run even when no attribute is mapped. The converter must take
            // exactly one parameter compatible with the schema type and must return a primitive.
            if (Converter != null)
            {
                var parameters = Converter.GetParameters();
                if (parameters.Count == 1)
                {
                    if (!CheckType(parameters[0].Type, DataType))
                    {
                        problems.AddError(ProblemDescriptions.CE0228__CONVERTER_PARAMETER_TYPE_SHOULD_BE_OF_TYPE_BUT_OF_TYPE(DataType.ToString(), parameters[0].Type.ToString())).At(this);
                        return false;
                    }
                }
                else
                {
                    problems.AddError(ProblemDescriptions.CE0261__CONVERTER_SHOULD_TAKE_EXACTLY_ONE_PARAMETER_OF_TYPE(DataType.ToString())).At(this);
                    return false;
                }
                if (!Converter.ReturnType.IsPrimitive)
                {
                    problems.AddError(ProblemDescriptions.CE0262__CONVERTER_SHOULD_RETURN_PRIMITIVE_TYPE).At(this);
                    return false;
                }
            }
            // Binary schema values are rejected as keys.
            if (IsKey && DataType == DataType.Binary)
            {
                problems.AddError(ProblemDescriptions.CE0263__VALUE_ELEMENT_CANNOT_BE_SET_AS_KEY_BECAUSE_IT_BINARY_TYPE(Name)).At(this);
                return false;
            }
            if (IsKey || IsMicroflowArgument)
            {
                if (!CanBeUsedAsKeyOrArgument())
                {
                    problems.AddError(ProblemDescriptions.CE0264__THIS_VALUE_ELEMENT_CANNOT_BE_USED_AS_KEY_OR_ARGUMENT_BECAUSE_IT_APPEARS_AFTER_OBJECT_ELEMENTS_IN_SCHEMA).At(this);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An object domain type accepts any schema type, and an enumeration domain type also
        /// accepts an object schema type. All other pairs depend on whether the schema type can be
        /// used as the domain type.
        /// </summary>
        private bool CheckType(DataType domainType, DataType schemaType)
        {
            if (domainType.Kind == DataTypeKind.Object)
            {
                return true;
            }
            if (domainType.Kind == DataTypeKind.Enumeration && schemaType.Kind == DataTypeKind.Object)
            {
                return true;
            }
            return schemaType.CanBeUsedAs(this, domainType);
        }

        public ImportValueMappingElement(IObjectMappingElement container)
            : base(container)
        {
        }

        public override string GetHelpPageName() => "import-mappings";
    }
}
