/*
 * Holds one stored WSDL document: where it was loaded from, its original text, and the local
 * file-name pattern and rewritten text used for a localized copy. All four strings start empty,
 * matching the DEFAULT constants, so no property is null after construction. Location and Contents
 * are marked as required model properties, while the two localized values are optional. Each
 * property reads and writes a plain private field with no undo wrapper and no validation, so
 * callers are responsible for consistent values.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
  [ModelClass("WebServices", "WsdlEntryImpl", SdkName = "WebServices$WsdlEntry")]
  public sealed class WsdlEntry : DocumentObject<IWsdlDescription>, IWsdlEntry
  {
    public WsdlEntry(IWsdlDescription container) : base(container)
    {
      this.location = "";
      this.contents = "";
      this.localizedLocationFormat = "";
      this.localizedContentsFormat = "";
    }

    public const string DEFAULT_LOCATION = "";

    [ModelProperty("Location", RetentionType.Required, SdkName = "location")]
    public string Location
    {
      get => location;
      set => location = value;
    }

    public const string DEFAULT_CONTENTS = "";

    [ModelProperty("Contents", RetentionType.Required, SdkName = "contents")]
    public string Contents
    {
      get => contents;
      set => contents = value;
    }

    public const string DEFAULT_LOCALIZED_LOCATION_FORMAT = "";

    [ModelProperty("LocalizedLocationFormat", RetentionType.Optional, SdkName = "localizedLocationFormat")]
    public string LocalizedLocationFormat
    {
      get => localizedLocationFormat;
      set => localizedLocationFormat = value;
    }

    public const string DEFAULT_LOCALIZED_CONTENTS_FORMAT = "";

    [ModelProperty("LocalizedContentsFormat", RetentionType.Optional, SdkName = "localizedContentsFormat")]
    public string LocalizedContentsFormat
    {
      get => localizedContentsFormat;
      set => localizedContentsFormat = value;
    }

    private string location;
    private string contents;
    private string localizedLocationFormat;
    private string localizedContentsFormat;
  }
}
