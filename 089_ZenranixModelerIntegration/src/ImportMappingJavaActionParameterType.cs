/*
 * Defines the import-mapping kind of Java action parameter, mirroring the export-mapping one.
 * ImportMappingJavaActionParameterType reports a string MxType, never returns a type-check
 * problem, creates its values as ImportMappingParameterValue built with null, and cannot be
 * optional. ImportMappingParameterTypeJavaMetadataProvider, tied to that type by its generic
 * argument, gives the Java side basic metadata naming the String type twice.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A Java action parameter for an import mapping.
    /// </summary>
    [ModelClass("JavaActions", "ImportMappingJavaActionParameterType", SdkName = "JavaActions$ImportMappingJavaActionParameterType")]
    [UIName("Import mapping")]
    public sealed class ImportMappingJavaActionParameterType : ParameterType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportMappingJavaActionParameterType"/> class.
        /// </summary>
        /// <param name="container">The containing parameter.</param>
        public ImportMappingJavaActionParameterType(ICodeActionParameter container)
            : base(container)
        {
        }

        /// <see cref="ParameterType.GetMxType"/>
        public override MxType GetMxType()
        {
            // A fresh StringType built with null is returned on each call, so the model sees this
            // parameter as a string.
            return new StringType(null);
        }

        /// <see cref="ParameterType.CheckType"/>
        public override Option<ProblemDescription> CheckType(DataType actualType)
        {
            // Whatever actualType is passed, the result is Option.None, so no problem is ever
            // raised here.
            return Option.None;
        }

        /// <see cref="ParameterType.CreateValue"/>
        public override ICodeActionParameterValue CreateValue()
        {
            // Each call returns a new ImportMappingParameterValue constructed with null.
            return new ImportMappingParameterValue(null);
        }

        /// <see cref="ParameterType.ToString"/>
        public override string ToString()
        {
            return Description.Type(this, false);
        }

        /// <see cref="ParameterType.CanBeOptionalJavaActionParameter"/>
        public override bool CanBeOptionalJavaActionParameter()
        {
            // False means the parameter can never be marked optional.
            return false;
        }
    }

    [Service]
    public class ImportMappingParameterTypeJavaMetadataProvider : ParameterTypeJavaMetadataProvider<ImportMappingJavaActionParameterType>
    {
        /// <summary>
        /// The parameterType argument is not read, so all import-mapping parameters share the same
        /// metadata.
        /// </summary>
        protected override IParameterTypeMetadata CreateMetadata(ImportMappingJavaActionParameterType parameterType)
        {
            // Both type names are the fully qualified Java String name, consistent with the
            // StringType returned by GetMxType.
            return ParameterTypeMetadata.Basic(JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String),
                JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String));
        }
    }
}
