/*
 * A name is valid only if XmlConvert.EncodeLocalName leaves it unchanged, meaning it is already a
 * legal XML local name, and it has no backslash, double quote or parenthesis.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Zenranix.Modeler.Integration
{
    public static class ExternalNameValidation
    {

        private static readonly HashSet<char> illegalCharacters = new HashSet<char>()
            {'\\', '\"', '(', ')'};

        public static bool IsValidExternalName(this string externalName)
        {
            return XmlConvert.EncodeLocalName(externalName) == externalName
                   && !externalName.Any(illegalCharacters.Contains);
        }
    }
}
