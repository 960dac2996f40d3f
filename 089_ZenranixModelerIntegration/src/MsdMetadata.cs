/*
 * Holds the descriptive and identifying fields of a definition, together with its microflows.
 * MsdBuilder fills these as plain strings and numbers, and Msd reads them back with fallbacks; for
 * example, HeaderAuthentication holds an enum name that Msd parses.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// A class that contains metadata for an <see cref="Msd"/>.
  /// </summary>
  [ModelClass("AppServices", "MsdMetadata")]
  [JsonObject(MemberSerialization.OptIn)]
  public class MsdMetadata : DocumentObject<Msd>
  {
    /// <summary>
    /// Do not use, this is to be used by CDS reflection only.
    /// </summary>
    [UsedImplicitly]
    public MsdMetadata()
        : this(null) { }

    public MsdMetadata(Msd msd)
      : base(msd)
    {
      // Both lists start empty, so Msd.GetAppServiceActions on a fresh instance yields no actions
      // instead of failing on null.
      Microflows = new List<MsdMicroflow>();
      SupportedProtocols = new List<string>();
    }

    [ModelProperty("Name", RetentionType.Model), JsonProperty]
    public string Name { get; set; }

    [ModelProperty("Documentation", RetentionType.Model), JsonProperty]
    public string Documentation { get; set; }

    /// <summary>
    /// The versioned service's own number, set by MsdBuilder from VersionNumber; it is separate
    /// from Msd.Version.
    /// </summary>
    [ModelProperty("Version", RetentionType.Model), JsonProperty]
    public int Version { get; set; }

    /// <summary>
    /// MsdBuilder stores this as RFC1123 text, not as a date value.
    /// </summary>
    [ModelProperty("PublishDateTime", RetentionType.Model), JsonProperty]
    public string PublishDateTime { get; set; }

    [ModelProperty("ServiceGuid", RetentionType.Model), JsonProperty]
    public string ServiceGuid { get; set; }

    [ModelProperty("VersionGuid", RetentionType.Model), JsonProperty]
    public string VersionGuid { get; set; }

    /// <summary>
    /// MsdBuilder leaves this empty.
    /// </summary>
    [ModelProperty("InstanceGuid", RetentionType.Model), JsonProperty]
    public string InstanceGuid { get; set; }

    [ModelProperty("SupportedProtocols", RetentionType.Model), JsonProperty]
    public IList<string> SupportedProtocols { get; set; }

    /// <summary>
    /// Msd.HeaderAuthentication reads None when this text does not parse.
    /// </summary>
    [ModelProperty("HeaderAuthentication", RetentionType.Model), JsonProperty]
    public string HeaderAuthentication { get; set; }

    [ModelProperty("Microflows", RetentionType.Model), JsonProperty]
    public IList<MsdMicroflow> Microflows { get; set; }

    /// <summary>
    /// May be empty; Msd.Caption then derives a caption from Name.
    /// </summary>
    [ModelProperty("Caption", RetentionType.Model), JsonProperty]
    public string Caption { get; set; }

    /// <summary>
    /// Empty when the service has no image or uses the default image.
    /// </summary>
    [ModelProperty("ImageBase64", RetentionType.Model), JsonProperty]
    public string ImageBase64 { get; set; }

    /// <summary>
    /// Msd.Description shows "(no description)" when this is null or empty.
    /// </summary>
    [ModelProperty("Description", RetentionType.Model), JsonProperty]
    public string Description { get; set; }
  }
}
