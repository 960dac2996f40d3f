/*
 * A document and unit exposing a qualified name that resolves to a microflow.
 */
using Zenranix.Modeler.Extension.Model.Projects;

namespace Zenranix.Modeler.Extension.Model.Microflows;

public interface IMicroflow : IDocument, IAbstractUnit
{
    IQualifiedName<IMicroflow> QualifiedName { get; }
}
