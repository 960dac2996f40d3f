/*
 * Pairs a commit count with a project directory, both fixed at construction because the properties
 * are get-only.
 */
namespace Zenranix.Modeler.VersionControl.Services.CommitCounter
{
    public class CommitCounterChangedEvent
    {
        public int NumberOfCommits { get; }
        public string ProjectDir { get; }

        /// <summary>
        /// Stores both arguments as given, with no check for a negative count or a null directory.
        /// </summary>
        public CommitCounterChangedEvent(int numberOfCommits, string projectDir)
        {
            NumberOfCommits = numberOfCommits;
            ProjectDir = projectDir;
        }
    }
}
