/*
 * Captures one enumeration value's name, GUID text, captions and image for the definition. Only
 * captions whose language is configured in the project are kept, with the default language's
 * caption placed first. A missing image is stored as an empty string; otherwise the image is
 * base64-encoded.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{

  /// <summary>
  /// Corresponds with <see cref="IEnumerationValue"/>
  /// </summary>
  [ModelClass("AppServices", "MsdEnumerationValue")]
  [JsonObject(MemberSerialization.OptIn)]
  public class MsdEnumerationValue : DocumentObject<MsdEnumeration>
  {
    [UsedImplicitly]
    public MsdEnumerationValue() : this(null)
    { }

    public MsdEnumerationValue(MsdEnumeration msdEnumeration) : base(msdEnumeration)
    {
      // Translations starts empty, so the copying constructor can append captions straight away.
      Translations = new List<MsdText>();
    }

    public MsdEnumerationValue(MsdEnumeration msdEnumeration, IEnumerationValue value) : this(msdEnumeration)
    {
      Name = value.Name;
      var settings = value.GetProject().Settings;
      Guid = value.ID.ToString();
      // Sorting descending on a bool puts true first, and LINQ ordering is stable. With default
      // "nl" and captions en, nl, de, the order becomes nl, en, de; a caption in a language the
      // project does not configure is dropped.
      foreach (var translation in value.CaptionText.Items.Where(t => settings.LanguageSettings.Languages.Any(l => l.Code == t.LanguageCode)).OrderByDescending(i => i.LanguageCode == settings.LanguageSettings.DefaultLanguageCode))
      {
        this.Translations.Add(new MsdText(this, translation));
      }

      Base64image = value.ImageId == null ? string.Empty : ImageUtil.ToImageBase64(value.ImageId, value);
    }

    [ModelProperty("Name", RetentionType.Model), JsonProperty]
    public string Name { get; set; }

    [ModelProperty("Guid", RetentionType.Model), JsonProperty]
    public string Guid { get; set; }

    [ModelProperty("Translations", RetentionType.Model), JsonProperty]
    public IList<MsdText> Translations { get; set; }

    [ModelProperty("Base64image", RetentionType.Model), JsonProperty]
    public string Base64image { get; set; }
  }
}
