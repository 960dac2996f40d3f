/*
 * Holds a project's system texts and reconciles them with a catalogue that is built once, in the
 * static constructor, from every ISystemTextProvider the service locator resolves. FixSystemTexts
 * works out which catalogue keys are missing from the project and which project keys the catalogue
 * does not know. SystemTextsFixNeeded runs it as a dry run that only reports, and
 * ApplySystemTextsFix adds the missing texts and removes the unknown ones. Check passes validation
 * on to each text, and GetClientSystemTexts filters out platform-prefixed keys.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Texts
{
	[ModelClass("Texts", "SystemTextCollection", SdkName = "Texts$SystemTextCollection")]
	public sealed class SystemTextCollection : ProjectDocument, ICheckable, ICustomPropertiesProvider
	{
		private readonly IList<SystemText> systemTexts;

		static SystemTextCollection()
		{
			Dictionary<string, SystemTextInfo> systemTextInfos = new Dictionary<string, SystemTextInfo>();
			foreach (var provider in ServiceLocator.ResolveAll<ISystemTextProvider>())
			{
				// Dictionary.Add throws on a key registered twice, whether by two providers or by
				// one. Thrown inside a static constructor, that surfaces as a
				// TypeInitializationException and leaves the type unusable.
				provider.RegisterTexts((k, v) => systemTextInfos.Add(k, v));
			}

			AllSystemTexts = new ReadOnlyDictionary<string, SystemTextInfo>(systemTextInfos);
		}

		public static IDictionary<string, SystemTextInfo> AllSystemTexts { get; }

		public Text FindByKey(string internalKey)
		{
			// Yields null when no system text has the key; if a key occurs more than once, the
			// first match wins.
			return SystemTexts.FirstOrDefault(text => text.InternalKey == internalKey)?.TextText;
		}

		public bool SystemTextsFixNeeded()
		{
			return FixSystemTexts(true);
		}

		public void ApplySystemTextsFix()
		{
			FixSystemTexts(false);
		}

		private bool FixSystemTexts(bool dryRun)
		{
			// Example: a catalogue of {a, b} and a project holding {b, c} gives addedTexts = {a}
			// and strangeTexts = {c}. Both sets are materialised with ToArray before anything is
			// changed.
			var addedTexts = AllSystemTexts.Where(text => SystemTexts.All(systemText => systemText.InternalKey != text.Key)).ToArray();
			var strangeTexts = SystemTexts.Where(text => !AllSystemTexts.ContainsKey(text.InternalKey)).ToArray();

			if (dryRun)
			{
				return addedTexts.Any() || strangeTexts.Any();
			}

			// The applying path always returns false; only the dry run reports whether anything
			// differs.
			SystemTexts.AddRange(addedTexts.Select(text => CreateDeterministicSystemText(text.Key, text.Value)));
			SystemTexts.RemoveMany(strangeTexts);
            
            return false;
        }

        private SystemText CreateDeterministicSystemText(string internalKey, SystemTextInfo systemTextInfo)
        {
            var systemText = new SystemText(this, internalKey, systemTextInfo);
            // Each ID is built with GuidUtil.Create from its parent's ID and a fixed name,
            // chaining collection, system text, Text and then each translation.
            systemText.ID = GuidUtil.Create(ID, internalKey);
            var txt = systemText.TextText;
            txt.ID = GuidUtil.Create(systemText.ID, "Text");
            // First throws if the new text lacks an nl_NL or an en_US translation.
            txt.Items.First(t => t.LanguageCode == "nl_NL").ID = GuidUtil.Create(txt.ID, "nl_NL");
            txt.Items.First(t => t.LanguageCode == "en_US").ID = GuidUtil.Create(txt.ID, "en_US");

            return systemText;
        }

        public void Check(IProblems problems)
        {
            foreach (SystemText systemText in SystemTexts)
            {
                systemText.Check(problems);
            }
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new EmptyPropertyGridSpec<SystemTextCollection>(this), this);
        }

        public IEnumerable<SystemText> GetClientSystemTexts()
        {
            // Keys starting with "zenranix.platform" are left out. This StartsWith overload
            // compares culture-sensitively.
            return SystemTexts.Where(systemText => !systemText.InternalKey.StartsWith("zenranix.platform"));
        }

        public SystemTextCollection(IProject container)
            : base(container)
        {
            this.systemTexts = new List<SystemText>();
        }

        [ModelProperty("SystemTexts", RetentionType.Pointer, SdkName = "systemTexts")]
        public IList<SystemText> SystemTexts
        {
            get { return systemTexts; }
        }
        
        public override string GetHelpPageName()
        {
            return "system-texts";
        }
    }
}
