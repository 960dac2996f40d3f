using System.Windows.Media;
using Zenranix.Modeler.ProjectHandling.Creators;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels
{
    /// <summary>
    /// Describes one starting point; the version fields are only filled for marketplace templates.
    /// </summary>
    public class NewAppTemplate
    {
        public TemplateSource TemplateSource { get; set; }
        public string AppVersionId { get; set; }
        public string AppZenranixVersion { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }

        public ImageSource Thumbnail { get; set; }
        public ImageSource Screenshot { get; set; }

        /// <summary>
        /// The starting point of this template, whose own template the app is made from; null for the others.
        /// </summary>
        public Core.View.Dashboard.StartingPoints.INewAppStartingPoint StartingPoint { get; set; }
    }
}
