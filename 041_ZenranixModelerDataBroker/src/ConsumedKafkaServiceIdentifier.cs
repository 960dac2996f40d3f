#nullable disable
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
#nullable enable
#nullable disable
#nullable enable

namespace Zenranix.Modeler.DataBroker
{
  /// <summary>
  /// Identifies a consumed Kafka service document by its module and name, so model objects can
  /// refer to the service and resolve it later.
  /// </summary>
  [UINameAttribute("Consumed Kafka service")]
  /// <summary>
  /// Companion class to <see cref="T:Zenranix.Modeler.DataBroker.ConsumedKafkaService" />.
  /// </summary>
  public class ConsumedKafkaServiceIdentifier : 
    RemoteEntitySourceDocumentIdentifier<ConsumedKafkaService>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="T:Zenranix.Modeler.DataBroker.ConsumedKafkaServiceIdentifier" /> class that is contained in the module
    /// specified by <paramref name="moduleIdentifier" /> and has the specified <paramref name="name" />.
    /// </summary>
    /// <param name="moduleIdentifier">The module the document is contained in.</param>
    /// <param name="name">The name of the document.</param>
    public ConsumedKafkaServiceIdentifier(ModuleIdentifier moduleIdentifier, string name)
      : base(moduleIdentifier, name)
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="T:Zenranix.Modeler.DataBroker.ConsumedKafkaServiceIdentifier" /> class from a string representation 
    /// (see <see cref="M:Zenranix.Modeler.Common.Identifier.ToString" />).
    /// </summary>
    /// <param name="text">The string representation.</param>
    [FromStorage]
    public static new ConsumedKafkaServiceIdentifier FromString(string text)
    {
      // Parsing expects exactly one parent identifier part, a ModuleIdentifier, matching the
      // constructor's order of module first, then name.
      return Identifier.FromString<ConsumedKafkaServiceIdentifier>(text, new Type[1]
      {
        typeof (ModuleIdentifier)
      });
    }
  }
}
