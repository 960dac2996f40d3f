/*
 * Translatable text: translations are listed, added or updated, and removed per language code
 * through methods, with no settable collection.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Texts;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;

[CodeGeneration(ExcludeProperties = [
    "translations"
])]
public interface IText : IElement, IStructure
{
    IReadOnlyList<ITranslation> GetTranslations();
    void AddOrUpdateTranslation(string languageCode, string text);
    void RemoveTranslation(string languageCode);
}
