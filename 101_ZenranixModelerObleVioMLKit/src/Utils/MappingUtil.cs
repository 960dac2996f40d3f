/*
 * Turns a tensor or attribute name into an attribute name by replacing invalid characters and then
 * upper-casing the first character.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MLKit.Utils;

static class MappingUtil
{
    public static string GetAutomaticallyMappedName(this string name)
    {
        var result = NameUtil.ReplaceInvalidChars(name, true);
        result = StringUtil.UpperCaseFirst(result);

        return result;
    }
}
