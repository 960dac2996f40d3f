/*
 * Keeps the list of modelers offered to the user: registry-installed ones first, followed by
 * custom ones stored in Settings. Each refresh crawls the registry again, prunes and saves the
 * stored custom entries, then rebuilds the list, so adding or removing a custom modeler saves
 * first and refreshes after.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	internal class ModelerCollection : IModelerCollection
	{
		private readonly IRegistryCrawler registryCrawler;
		private readonly Settings settings;

		public IList<IModelerInfo> Modelers { get; private set; }

		public ModelerCollection(IRegistryCrawler registryCrawler)
		{
			this.registryCrawler = registryCrawler;
			settings = Settings.Load();
			RefreshModelers();
		}

		public void RefreshModelers()
		{
			var installedModelers = registryCrawler.GetInstalledModelers().ToList();
			PurgeSettings(installedModelers);
			Modelers = installedModelers.Concat(settings.CustomModelers).ToList();
		}

		private void PurgeSettings(IList<IModelerInfo> installedModelers)
		{
			// A custom entry is dropped when an installed modeler has the same version string or
			// when its executable no longer exists. The settings are written back even when
			// nothing was removed.
			ListUtil.RemoveAll(settings.CustomModelers, cm => installedModelers.Any(im => im.ModelerVersion == cm.ModelerVersion));
			ListUtil.RemoveAll(settings.CustomModelers, cm => !File.Exists(cm.ModelerExePath));
			settings.Save();
		}

		public bool HasModeler(string modelerVersion)
		{
			return Modelers.Any(m => m.ModelerVersion == modelerVersion);
		}

		public IModelerInfo GetModeler(string modelerVersion)
		{
			// Throws when no modeler has this version, so callers should check HasModeler first.
			return Modelers.First(m => m.ModelerVersion == modelerVersion);
		}

		public void AddCustomModeler(CustomModeler customModeler)
		{
			if (HasModeler(customModeler.ModelerVersion))
				throw new System.InvalidOperationException("Zenranix version " + customModeler.ModelerVersion + " already exists.");

			settings.CustomModelers.Add(customModeler);
			settings.Save();
			RefreshModelers();
		}

		public void RemoveCustomModeler(CustomModeler customModeler)
		{
			settings.CustomModelers.Remove(customModeler);
			settings.Save();
			RefreshModelers();
		}
	}
}
