/*
 * Gathers every place in a project that still refers to an old identifier from a batch of renames,
 * so a conversion can hand the list to the renamer. The usage index is built once per call and
 * then queried once for each rename.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Operations;

namespace Zenranix.Modeler.Workflows.Conversion
{
	static class ConversionHelper
	{
		internal static List<Usage> CollectUsagesOfOldNames(this IProject project, IEnumerable<IdentifierRename> renames)
		{
			// Results for all renames go into one flat list, and duplicates across renames are
			// kept as they come.
			var oldUsages = new List<Usage>();
			IUsages models = project.CollectUsages();
			foreach (IdentifierRename rename in renames)
				oldUsages.AddRange(models.FindUsagesOf(null, rename.OldIdentifier, false, false));
			return oldUsages;
		}
	}
}
