/*
 * Names a class or interface for display. When constructed, it stores both the given name and its
 * localization, looked up under the "UI Name" context; subclasses do not inherit it.
 */
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Utility
{
	[AttributeUsage(
		System.AttributeTargets.Class | System.AttributeTargets.Interface,
		AllowMultiple = false, Inherited = false)]
	public class UINameAttribute : Attribute
	{
		private const string CONTEXT = "UI Name";

		public UINameAttribute(string name)
		{
			Name = name;
			LocalizedName = Localizations.I18nWithContext(name, CONTEXT);
		}

		public string Name { get; }

		public LocalizableString LocalizedName { get; }
	}
}
