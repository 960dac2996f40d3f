/*
 * Describes ModuleSecurity as a document type whose display name is Security.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [Service]
    internal class ModuleSecurityType : DocumentType<ModuleSecurity>
    {
        public override LocalizableString Name => "Security";
    }
}
