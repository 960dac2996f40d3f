using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Represents a static description of the document type. Instances of this type are registered in distilled
    /// settings and they are available at a static context without a possible access to the active project.
    /// </summary>
    [RegisterAll]
    public interface IDocumentType
    {
        /// <summary>
        /// Localized display name of the document type. It is static, so it must not depend on an
        /// open project.
        /// </summary>
        LocalizableString Name { get; }

        /// <summary>
        /// The document class this type describes. The registry checks it to decide whether the
        /// type also counts as a named or project document type.
        /// </summary>
        Type Type { get; }

		/// <summary>
		/// Is called before opening an existing document and the project was updated. Allows to prohibit updating the document before the
		/// editor window is opened. It will notify the user about the update being blocked by the document being edited.
		/// </summary>
		/// <param name="project">The currently opened running project.</param>
		/// <param name="changedDocumentsIDs">documents changed by the updates</param>
		/// <param name="documentsWereDeleted">Indication that there were documents deleted by the update, the list of them is empty</param>
		bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted);
	}
}
