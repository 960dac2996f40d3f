/*
 * Defines the Java action parameter type shown as Import mapping. At runtime it is a plain string,
 * any argument data type is accepted, and new argument values are
 * ImportMappingJavaActionParameterValue instances created without a container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Import mapping")]
    [ModelClass("JavaActions", "ImportMappingParameterType")]
    public sealed class ImportMappingParameterType : ParameterType
    {
        public ImportMappingParameterType(JavaActionParameter container) : base(container)
        {
        }

        public override MxType GetMxType()
        {
            return new StringType(null);
        }

        /// <summary>
        /// Always succeeds, so no type mismatch is ever reported for this parameter.
        /// </summary>
        public override Result CheckType(DataType actualType)
        {
            return Result.Success();
        }

        public override JavaActionParameterValue CreateValue()
        {
            return new ImportMappingJavaActionParameterValue(null);
        }

        public override string ToString()
        {
            return Description.Type(this);
        }
    }

}
