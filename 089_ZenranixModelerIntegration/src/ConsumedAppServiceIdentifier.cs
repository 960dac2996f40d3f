/*
 * Identifies a consumed app service document by its module identifier and name, and resolves to
 * IConsumedAppService through the named-document identifier base.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
  public class ConsumedAppServiceIdentifier : NamedDocumentIdentifier<ConsumedAppServiceIdentifier, IConsumedAppService>
  {
    public ConsumedAppServiceIdentifier([NotNull] ModuleIdentifier moduleId, string constantName)
      : base(moduleId, constantName)
    {
    }
  }
}
