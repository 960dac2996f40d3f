/*
 * Collects the parsed entities and associations and the choice to generate overview pages.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class SpreadsheetData
{
    public IList<Entity> Entities { get; } = new List<Entity>();
    public bool GenerateOverviewPages { get; set; }
    public IList<Association> Associations { get; set; } = new List<Association>();
}
