/*
 * Immutable result holding a single SprintrProjectID string, stored as given.
 */
namespace Zenranix.Modeler.VersionControl.Operations.Results
{
    public sealed class SprintrProjectInfo
    {
        public SprintrProjectInfo(string sprintrProjectID)
        {
            SprintrProjectID = sprintrProjectID;
        }

        public string SprintrProjectID { get; }
    }
}
