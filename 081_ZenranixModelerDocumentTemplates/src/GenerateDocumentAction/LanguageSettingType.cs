/*
 * Lists the three sources the language setting can take.
 */
namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    public enum LanguageSettingType
    {
        CurrentUser,
        ProjectDefault,
        Variable
    }
}
