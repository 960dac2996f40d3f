/*
 * Text for one language; the language code is fixed, while the text can be edited.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Texts;

using Zenranix.StudioPro.ExtensionsAPI.Model;

public interface ITranslation : IElement, IStructure
{
    string LanguageCode { get; }
    string Text { get; set; }
}
