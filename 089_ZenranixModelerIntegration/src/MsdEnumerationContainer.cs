using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// A container of <see cref="MsdEnumeration"/>
  /// </summary>
  [ModelClass("AppServices", "MsdEnumerationContainer")]
  [JsonObject(MemberSerialization.OptIn)]
  public class MsdEnumerationContainer : DocumentObject<IDocumentObject>
  {
    /// <summary>
    /// Do not use, this is to be used by CDS reflection only.
    /// </summary>
    [UsedImplicitly]
    public MsdEnumerationContainer()
      : this(null) { }

    /// <summary>
    /// The container is typed as IDocumentObject, not Msd, so it can be created with a null parent.
    /// </summary>
    public MsdEnumerationContainer(IDocumentObject msd)
      : base(msd)
    {
      // Starts empty; MsdBuilder adds one entry per enumeration used by the operations.
      MsdEnumerations = new List<MsdEnumeration>();
    }

    /// <summary>
    /// Serialized under the name "Enumerations", not the property name.
    /// </summary>
    [ModelProperty("Enumerations", RetentionType.Model), JsonProperty]
    public IList<MsdEnumeration> MsdEnumerations { get; set; }
  }
}
