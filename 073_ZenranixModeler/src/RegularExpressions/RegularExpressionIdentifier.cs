/*
 * Identifies a regular expression by a module identifier and a name. Both are passed to the
 * generic named-document identifier base, which carries all of its behaviour.
 */
using System;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

using Newtonsoft.Json;

namespace Zenranix.Modeler.RegularExpressions
{
    [UIName("Regular expression")]
    public class RegularExpressionIdentifier : NamedDocumentIdentifier<RegularExpressionIdentifier, RegularExpression>
    {
        public RegularExpressionIdentifier(ModuleIdentifier moduleId, String regExName)
            : base(moduleId, regExName)
        {
        }
    }
}
