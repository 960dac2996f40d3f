/*
 * Model document that pairs an ML model file with metadata entries and an optional mapping between
 * tensors and entities. Assigning a mapping object re-parents it to this document, so identifiers
 * built from the container chain resolve. Check runs the base checks and then validates the
 * mapping. It reports input tensor dimensions left at -1, and reports output dimensions at -1 only
 * when all input dimensions are known.
 */
namespace Zenranix.Modeler.ObleVio.MLKit
{
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Extensibility;
    using Zenranix.Modeler.ObleVio.MLKit.Files;
    using Zenranix.Modeler.ObleVio.MLKit.MLMappings;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Utility;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    [ModelClass("MLMappings", "MLMappingDocument", SdkName = "MLMappings$MLMappingDocument")]
    public sealed class MLMappingDocument : NamedDocument, IMLMappingDocument
    {
        public const string DEFAULT_ML_MODEL_FILE_NAME = "";

        private readonly UndoAware<string> _mlModelFileName;
        private readonly UndoAwareList<MLModelMetadata> mlModelMetadata;
        private readonly UndoAware<MLModelMappings?> _mlModelMappings;

        /// <summary>
        /// Built on each access from the owning module's identifier and the current Name, so it
        /// reflects the name at the time of the call.
        /// </summary>
        public MLMappingDocumentIdentifier Identifier => new MLMappingDocumentIdentifier(this.GetModule().Identifier, Name);

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            CheckMLModelMappings(problems);
        }

        private void CheckMLModelMappings(IProblems problems)
        {
            // With no mapping there is nothing to validate, and CheckOutputTensorDimensions
            // dereferences MlModelMappings relying on this check having run first.
            if (MlModelMappings is null)
            {
                return;
            }

            // Only the input side goes through the per-element check; output dimensions are
            // handled by the next call.
            CheckMLModelEntityMappings(MlModelMappings.Input, problems);
            CheckOutputTensorDimensions(problems);
        }

        private void CheckOutputTensorDimensions(IProblems problems)
        {
            if(MlModelMappings.Input is null || MlModelMappings.Output is null)
            {
                return;
            }

            // Do not check if there is any unchecked dimension in input (-1)
            if (MlModelMappings.Input.Mappings.Any(tensorMappingElement => tensorMappingElement.StaticTensorShape.Any(tensorDimension => tensorDimension.Dimension == -1)))
            {
                // When any input dimension is -1, only the input errors from
                // CheckMLModelEntityMappings are reported and no output errors are added.
                return;
            }

            foreach (var tensorMappingElement in MlModelMappings.Output.Mappings)
            {
                foreach(var outputDimension in tensorMappingElement.StaticTensorShape)
                {
                    if (outputDimension.Dimension == -1)
                    {
                        // Adds one error per -1 output dimension, so an output element with two
                        // unknown dimensions yields two errors at that element.
                        problems.AddError(ProblemDescriptions.CE6367__CANNOT_CALCULATE_STATIC_TENSOR_SHAPE_PROVIDE_CORRECT_INPUT_SHAPES(tensorMappingElement.TensorName)).At(tensorMappingElement);
                    }
                }
            }
        }

        private void CheckMLModelEntityMappings(MLModelEntityMappings? mappings, IProblems problems)
        {
            if (mappings is not null)
            {
                // A null Mappings list is skipped; each -1 dimension of each element adds an error
                // located at that element.
                mappings.Mappings?.ForEach(elem => elem.StaticTensorShape.ForEach(tensorDimension =>
                {
                    if(tensorDimension.Dimension == -1)
                    {
                        problems.AddError(ProblemDescriptions.CE1790__MLKIT_MAPPING_MISSING_VALUES_DYNAMIC_MULTITASK_MAPPING(elem.TensorName)).At(elem);
                    }
                }));
            }
        }

        public override Option<string> GetRelativeFilePath()
        {
            // Only the file-name part of MlModelFileName is used, so "models/m.tflite" and
            // "m.tflite" resolve to the same module file.
            return Option.Some(MLModelFiles.GetMLModelFile(this.GetModule(), Path.GetFileName(MlModelFileName)));
        }

        public MLMappingDocument(IFolder container, string name) : base(container, name)
        {
            _mlModelFileName = new UndoAware<string>(this, DEFAULT_ML_MODEL_FILE_NAME);
            mlModelMetadata = new UndoAwareList<MLModelMetadata>(this);
            _mlModelMappings = new UndoAware<MLModelMappings?>(this, null);
        }

        /// <summary>
        /// Chains to the public constructor with an empty name so the property holders are created
        /// on this path too.
        /// </summary>
        [UsedImplicitly]
        private MLMappingDocument(IFolder container)
            : this(container, "")
        {
        }

        [ModelProperty("MlModelFileName", RetentionType.Required, SdkName = "mlModelFileName")]
        public string MlModelFileName
        {
            get => _mlModelFileName.Value;
            set => _mlModelFileName.Value = value;
        }

        [ModelProperty("MlModelMetadata", RetentionType.Implicit, SdkName = "mlModelMetadata")]
        public IList<MLModelMetadata> MlModelMetadata => mlModelMetadata;

        [ModelProperty("MlModelMappings", RetentionType.Required, SdkName = "mlModelMappings", Optional = true)]
        public MLModelMappings? MlModelMappings
        {
            get => _mlModelMappings.Value;
            set
            {
                _mlModelMappings.Value = value;
                // Links the child back to this document; MLModelMappings builds its identifier
                // from Container.Identifier.
                if (value is not null)
                {
                    value.Container = this;
                }
            }
        }

        public override string GetHelpPageName()
        {
            return "ml-mapping-documents";
        }
    }
}
