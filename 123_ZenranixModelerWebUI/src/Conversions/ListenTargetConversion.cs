/*
 * Sets each listen target source's listen target to the last dot-separated part of its old listen
 * target ID.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Conversions
{
	internal class ListenTargetConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ListenTargetConversion"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var listenTargetSource in project.GetAllStorageObjects<ListenTargetSource>())
			{
				if (!string.IsNullOrEmpty(listenTargetSource.OldListenTargetId))
				{
					// For example, "a.b.c" becomes "c"; an ID without a dot is kept whole, and
					// null or empty IDs are skipped.
					listenTargetSource.ListenTarget = listenTargetSource.OldListenTargetId.Split('.').Last();
				}
			}
		}
	}
}
