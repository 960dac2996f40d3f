using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System.Linq;
using System.Collections.Generic;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// One time conversion to fill target namespace of odata doc with namespace
    /// </summary>
    public class ConvertODataTargetNamespaceName : OneTimeConversionBase
    {
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public override string Name
        {
            get { return "ConvertODataTargetNamespaceName"; }
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void Convert(IProject project)
        {
          // The objects are copied into a list before the loop changes them.
          List<IPublishedOdataService> re = project.GetAllStorageObjects<IPublishedOdataService>().ToList();
          foreach (IPublishedOdataService publishedOdataService in re)
          {
            // The old value is copied unconditionally, so an empty old namespace also empties
            // NamespaceName.
            publishedOdataService.NamespaceName = publishedOdataService.OldTargetNamespace;
            // The old field is cleared after copying so the value is kept only in the new field.
            publishedOdataService.OldTargetNamespace = string.Empty;
          }


        }
    }
}
