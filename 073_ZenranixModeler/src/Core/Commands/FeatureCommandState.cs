using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.Commands
{
	/// <summary>
	/// The state of a feature command as a menu or button shows it; two states are equal when all
	/// their parts are, so a command only reports a change when one of them differs.
	/// </summary>
	public readonly record struct FeatureCommandState(bool Enabled, bool Visible, LocalizableString Caption, LocalizableString MenuItemCaption, LocalizableString Tooltip)
	{
		/// <summary>
		/// The state before anything was computed: disabled, hidden and without captions.
		/// </summary>
		public static FeatureCommandState Blank => default;
	}
}
