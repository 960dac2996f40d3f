/*
 * Splits text of the form "Entity [Module]" into separate entity and module names.
 */
using Zenranix.DatabaseConnector.Library.DTO;
using System.Text.RegularExpressions;

namespace Zenranix.DatabaseConnector.Extension.Utilities;

public static class MxRegularExpressionsUtils
{
    public static EntityModuleDto? ExtractEntityAndModule(string aEntityName)
    {
        if (string.IsNullOrEmpty(aEntityName))
        {
            return null;
        }

        EntityModuleDto? entityModuleDto = null;
        // Matches the first word followed by a bracketed word, with spaces allowed around the
        // brackets' contents. For example, "Customer [Sales]" gives entity Customer and module
        // Sales. No match returns null.
        var regex = new Regex(@"(\w+)\s*\[\s*(\w+)\s*\]");
        var match = regex.Match(aEntityName);

        if (match.Success)
        {
            entityModuleDto = new EntityModuleDto();
            entityModuleDto.EntityName = match.Groups[1].Value;
            entityModuleDto.ModuleName = match.Groups[2].Value;
        }

        return entityModuleDto;
    }
}
