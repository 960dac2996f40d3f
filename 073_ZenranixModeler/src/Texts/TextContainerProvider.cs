/*
 * Lazily lists the places that hold interface texts: first the project documents whose type has
 * user interface texts, described by type name, then the app store and user modules, named by
 * their own name and legacy icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts
{
	[Service]
	internal class TextContainerProvider : ITextContainerProvider
	{
		private readonly IIconManager iconManager;

		public TextContainerProvider([NotNull] IIconManager iconManager)
		{
			// Fails at construction so that GetTextContainers never meets a null icon manager.
			this.iconManager = iconManager ?? throw new ArgumentNullException(nameof(iconManager));
		}

		public IEnumerable<TextContainerInfo> GetTextContainers(IProject project)
		{
			foreach (var d in project.ProjectDocuments.Where(d => d.Type.HasUserInterfaceTexts))
			{
				yield return new TextContainerInfo(d, Description.Type(d), ImageRegistry.Get(d));
			}

			foreach (var m in project.GetModules(ModuleCategory.AppStoreAndUser))
			{
				yield return new TextContainerInfo(m, m.Name, this.iconManager.GetLegacyIcon(m));
			}
		}
	}
}
