namespace Zenranix.Modeler.ProjectHandling.Openers {
    /// <summary>
    /// Represents the outcome of an attempt to open a project.
    /// </summary>
    public class OpenProjectResult {
        /// <summary>
        /// Status is the only reliable outcome; Project depends on it.
        /// </summary>
        public OpenProjectStatus Status { get; }

        /// <remarks>
        /// This property is only useful for opening projects that are already in memory. if Status is not
        /// <see cref="OpenProjectStatus.OpenedExisting"/> this value will be <c>null</c>.
        /// </remarks>
        public Core.IProject Project { get; }

        /// <summary>
        /// Pass null as project unless the status is OpenedExisting.
        /// </summary>
        public OpenProjectResult(OpenProjectStatus status, Core.IProject project) {
            Status = status;
            Project = project;
        }
    }
}
