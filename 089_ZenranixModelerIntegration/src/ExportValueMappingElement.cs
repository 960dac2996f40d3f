/*
 * Validates an export value mapping element. It checks that the mapped attribute belongs to the
 * parent's entity and that the attribute's type fits the schema data type, either directly or
 * through a converter that takes the attribute value and returns the schema value. CheckType
 * relaxes DataType.CanBeUsedAs for string and enumeration domain types.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    [UIName("Value mapping element")]
    [ModelClass("ExportMappings", "ValueMappingElement", SdkName = "ExportMappings$ExportValueMappingElement")]
    public sealed class ExportValueMappingElement : ValueMappingElement
    {
        public override bool IsImport => false;

        protected override bool CheckInternal(IProblems problems)
        {
            if (!base.CheckInternal(problems))
            {
                return false;
            }
            // With no attribute selected, only the base checks apply.
            if (Attribute == null)
            {
                return true;
            }
            var entity = DirectParent.Entity;
            // The attribute must be one of the attributes that GetAttributes returns for the
            // parent's entity. If the parent has no entity, this check is skipped.
            if (entity != null && !entity.GetAttributes(true, true, true).Contains(Attribute))
            {
                problems.AddError(ProblemDescriptions.CE0226__DOES_NOT_CONTAIN(Description.TypeAndName(entity, false, true), Description.TypeAndName(Attribute, true, true))).At(this);
                return false;
            }

            Common.DataType domainModelValueType = Common.DataType.FromAttribute(Attribute);
            // Without a converter, the attribute's own type is compared with the schema type.
            if (Converter == null)
            {
                if (!CheckType(domainModelValueType, this.DataType))
                {
                    problems.AddError(ProblemDescriptions.CE0227__OF_TYPE_NOT_COMPATIBLE_WITH_SCHEMA_DATA_TYPE(Description.TypeAndName(Attribute, false, true), Description.Type(Attribute.Type, false), DataType.ToString())).At(this);
                    return false;
                }
            }
            else
            {
                var converterParameters = Converter.GetParameters().Select(p => p.Type).ToList();
                // A converter with zero parameters, or with two or more, fails with CE0229. With
                // exactly one, the attribute type must be usable as that parameter's type.
                if (converterParameters.Count == 1)
                {
                    if (!domainModelValueType.CanBeUsedAs(this, converterParameters[0]))
                    {
                        problems.AddError(ProblemDescriptions.CE0228__CONVERTER_PARAMETER_TYPE_SHOULD_BE_OF_TYPE_BUT_OF_TYPE(domainModelValueType.ToString(), converterParameters[0].ToString())).At(this);
                        return false;
                    }
                }
                else
                {
                    problems.AddError(ProblemDescriptions.CE0229__CONVERTER_SHOULD_HAVE_EXACTLY_ONE_PARAMETER_OF_TYPE(domainModelValueType.ToString())).At(this);
                    return false;
                }
                DataType actualReturnType = Converter.ReturnType;
                // The converter's return type goes through CheckType too, so a string return type
                // is accepted for any schema type.
                if (!CheckType(actualReturnType, DataType))
                {
                    problems.AddError(ProblemDescriptions.CE0230__CONVERTER_RETURN_TYPE_SHOULD_MATCH_SCHEMA_DATA_TYPE_BUT_OF_TYPE(DataType.ToString(), actualReturnType.ToString())).At(this);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// String domain types always pass, and enumerations pass when the schema type is string.
        /// Everything else falls to CanBeUsedAs. Example: an enumeration against an integer schema
        /// type is decided by CanBeUsedAs.
        /// </summary>
        private bool CheckType(Common.DataType domainType, Common.DataType schemaType)
        {
            //Let string domain type pass the check
            if (domainType.Kind == DataTypeKind.String)
            {
                return true;
            }

            //Let enumeration domain type pass the check if corresponding schema type is string
            if (domainType.Kind == DataTypeKind.Enumeration && schemaType.Kind == DataTypeKind.String)
            {
                return true;
            }

            return domainType.CanBeUsedAs(this, schemaType);
        }

        public ExportValueMappingElement(IObjectMappingElement container)
            : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "export-mappings";
        }
    }
}
