using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Integration.MicroflowActions;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// One time conversion to check ValidateAgainstSchema according to previous behavior
    /// </summary>
    public class ConvertValidateAgainstSchema : OneTimeConversionBase
    {
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public override string Name
        {
            get { return "ConvertValidateAgainstSchema"; }
        }

        /// <summary>
        /// Performs the conversion.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void Convert(IProject project)
        {
            foreach (WebServiceCallAction action in project.GetAllStorageObjects<WebServiceCallAction>())
            {
                // Validation is switched on only when the action's import mapping had the old
                // validate flag set.
                action.IsValidationRequired = GetValidateAgainstSchemaValue(action.ResultHandling);
            }

            foreach (ImportXmlAction action in project.GetAllStorageObjects<ImportXmlAction>())
            {
                action.IsValidationRequired = GetValidateAgainstSchemaValue(action.ResultHandling);
            }
        }

        private bool GetValidateAgainstSchemaValue(ResultHandling resultHandling)
        {
            // Any null link in the chain gives false, so actions without result handling or a
            // mapping end up with validation off.
            return resultHandling != null &&
                resultHandling.ImportMappingCall != null &&
                resultHandling.ImportMappingCall.Mapping != null &&
                resultHandling.ImportMappingCall.Mapping.OldValidateAgainstSchema;
        }
    }
}
