/*
 * Gives out names not already taken by adding an increasing number suffix. Each name it returns is
 * added to the list, and that list is the caller's when one is passed in.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet;

public class UniqueNamesFinder
{
    private readonly IList<string> _existingNames;

    public UniqueNamesFinder()
    {
        _existingNames = new List<string>();
    }

    public UniqueNamesFinder(IList<string> existingNames)
    {
        _existingNames = existingNames;
    }

    public string GetUniqueName(string sourceName)
    {
        var sanitizedName = sourceName;
        var index = 0;

        // If Status and Status_1 are taken, the loop tries Status_1 and then Status_2, and returns
        // Status_2.
        while (_existingNames.Contains(sanitizedName))
        {
            index += 1;
            sanitizedName = $"{sourceName}_{index}";
        }

        // The name is recorded, so the same source name gets a new suffix the next time.
        _existingNames.Add(sanitizedName);
        return sanitizedName;
    }
}
