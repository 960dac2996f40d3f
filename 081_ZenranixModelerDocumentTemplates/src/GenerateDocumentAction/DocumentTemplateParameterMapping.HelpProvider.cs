/*
 * Gives every parameter mapping the same help page name, one fixed string.
 */
namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
    public sealed partial class DocumentTemplateParameterMapping
    {
        public override string GetHelpPageName()
        {
            return "generate-document";
        }
    }
}
