/*
 * Holds ModelerSettings, saves them, and exposes SettingsSaved, an Action event with no arguments.
 */
using System;

namespace Zenranix.Modeler.Main
{
	public interface IModelerSettingsManager
	{
		ModelerSettings Settings { get; }
		void SaveSettings();
		event Action SettingsSaved;
	}
}
