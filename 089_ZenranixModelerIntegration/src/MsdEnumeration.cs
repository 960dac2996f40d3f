/*
 * Stores an enumeration's name, GUID text and values in serializable form under an
 * MsdEnumerationContainer. The copying constructor builds one MsdEnumerationValue per source
 * value, in source order, each owned by this enumeration.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// Corresponds with <see cref="IEnumeration"/>.
  /// </summary>
  [ModelClass("AppServices", "MsdEnumeration")]
  [JsonObject(MemberSerialization.OptIn)]
  public class MsdEnumeration : DocumentObject<MsdEnumerationContainer>
  {
    [UsedImplicitly]
    public MsdEnumeration()
      : this(null) { }

    public MsdEnumeration(MsdEnumerationContainer msdEnumerationContainer)
      : base(msdEnumerationContainer)
    {
      // Values starts as an empty list, so both reflection-created and copied instances can add
      // values without a null check.
      Values = new List<MsdEnumerationValue>();
    }

    public MsdEnumeration(MsdEnumerationContainer msdEnumerationContainer, IEnumeration enumeration) : this(msdEnumerationContainer)
    {
      Name = enumeration.Name;
      foreach (var value in enumeration.Values)
      {
        var e = new MsdEnumerationValue(this, value);
        Values.Add(e);
      }
      // The source ID is kept as text, matching the other Guid fields in the definition.
      Guid = enumeration.ID.ToString();
    }

    [ModelProperty("Name", RetentionType.Model), JsonProperty]
    public string Name { get; set; }

    [ModelProperty("Guid", RetentionType.Model), JsonProperty]
    public string Guid { get; set; }

    [ModelProperty("Values", RetentionType.Model), JsonProperty]
    public IList<MsdEnumerationValue> Values { get; set; }
  }
}
