/*
 * Typed identifier for a RegularExpression document, made from its module's identifier and the
 * expression's name. Both RegularExpression.Identifier and the document type create it this way.
 */
namespace Zenranix.Modeler.RegularExpressions
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;

    [UINameAttribute("Regular expression")]
    public class RegularExpressionIdentifier : NamedDocumentIdentifier<RegularExpressionIdentifier, RegularExpression>
    {
        public RegularExpressionIdentifier(ModuleIdentifier moduleId, string regExName) : base(moduleId, regExName)
        {
        }
    }
}
