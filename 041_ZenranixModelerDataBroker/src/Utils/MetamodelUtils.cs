/*
 * Turns a suggested name into a valid, unique document name within a module for the registered
 * document type TDocumentType.
 */
namespace Zenranix.Modeler.DataBroker.Utils
{
  using System.Linq;
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.Core;
  using Zenranix.Modeler.Plugins;

  public static class MetamodelUtils
  {
    public static string GetValidUniqueName<TDocumentType>(string suggestedName, IModule module)
        where TDocumentType : INamedDocumentType
    {
      // Takes the first registered document type assignable to TDocumentType; First throws when
      // none is registered.
      var documentType =
          PluginBase<DocumentTypeRegistry>.Instance.AllDocumentTypes.OfType<TDocumentType>().First();

      // Invalid characters are replaced before uniqueness is checked, so the unique name is built
      // from the cleaned text.
      var validName = NameUtil.ReplaceInvalidChars(suggestedName);
      return module.GetUniqueDocumentName(documentType, validName);
    }
  }
}
