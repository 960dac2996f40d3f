/*
 * Pairs a project ID with its team server location as a value-equal record.
 */
namespace Zenranix.Modeler.Sprintr.Api
{
    public record SprintrProjectInfo(string SprintrProjectID, string TeamServerLocation);
}
