/*
 * Exposes one preference, whether the auto-fill prompt from widgets defaults to Yes. It uses the
 * same Init, CollectControls and UpdateSettings cycle as the other providers and keeps an editable
 * copy in a field in between.
 */
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders
{
	[Utility.Service]
    public class ModelSettingsProvider : IModelerSettingsFormTabPageProvider
    {
        private bool defaultAutoFill;
        public float Weight => 30;

        public void Init(ModelerSettings settings)
        {
            defaultAutoFill = settings.DefaultAutoFill;
        }
        public void CollectControls(TabControlSpec tabGroup)
        {
	        // AddTabPage, unlike FindOrCreateTabPage, is asked for a new Model tab. The chain then
	        // adds a Pages group box holding a single checkbox bound to the copy.
	        tabGroup.AddTabPage(("Model"))
		        .AddGroupBox(("Pages"))
		        .AddCheckBox(("When prompted by a widget to automatically fill its contents, select 'Yes' by default."))
		        .Get(() => defaultAutoFill).Set(v => defaultAutoFill = v);
        }

        public void UpdateSettings(ModelerSettings settings)
        {
            settings.DefaultAutoFill = defaultAutoFill;
        }
    }
}
