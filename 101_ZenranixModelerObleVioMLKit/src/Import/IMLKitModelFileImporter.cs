/*
 * Declares the import of a model file into a mapping document. It takes a layout callback per
 * entity and direction, and returns an optional message paired with its severity.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;

namespace Zenranix.Modeler.ObleVio.MLKit.Import
{
    public interface IMLKitModelFileImporter
    {
        Option<(string, ProblemSeverity)> ImportFile(
            string modelFilePath,
            IMLMappingDocument mLMappingDocument,
            Action<IDomainModel, IEntity, ModelDirection> updateEntityLayout);
    }
}
