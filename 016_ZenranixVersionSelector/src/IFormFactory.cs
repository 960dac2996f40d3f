/*
 * Contract for creating the selector's dialogs: a management form over a modeler collection, a
 * not-found form for a project's version, a form for adding a custom modeler, and a message form.
 */
using System.Collections.Generic;

namespace Zenranix.VersionSelector
{
    internal interface IFormFactory
    {
        /// <summary>
        /// Callers that omit the button captions get "OK" and "Cancel".
        /// </summary>
        ManagementForm CreateManagementForm(IModelerCollection modelerCollection, string okCaption = "OK", string cancelCaption = "Cancel");
        VersionNotFoundForm CreateVersionNotFoundForm(IModelerCollection modelers, string projectFilePath, string projectVersion);
        AddCustomModelerForm CreateAddCustomModelerForm(List<string> existingVersions);
        InformationForm CreateInformationForm(string message);
    }
}
