/*
 * Internal payload model for the project list: an array of repository items plus a pair of first
 * and last cursor strings, both defaulted to non-null objects when the payload omits them.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Sprintr.Api;
using Newtonsoft.Json;
namespace Zenranix.Modeler.ProServiceConnector.Projects;

[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
internal class GetProjectsResponse
{
    public ProjectRepositoryItem[] Items { get; set; } = new ProjectRepositoryItem[0];

    public RepositoryCursor Cursors { get; set; } = new RepositoryCursor();

    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
    public class RepositoryCursor
    {
        public string? First { get; set; }

        public string? Last { get; set; }
    }
}
