/*
 * Represents a toggle value for a design property, registered under the Forms model name given in
 * its attribute: its description is always the localized yes text for true, its caption is the
 * fixed "Toggle", and its owning DesignPropertyValue goes to the base class.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	[ModelClassAttribute("Forms", "ToggleDesignPropertyValue", SdkName = "Pages$ToggleDesignPropertyValue")]
	public sealed class ToggleDesignPropertyValue : AbstractDesignPropertyValue
	{

		public override LocalizableString GetCustomDescription(DescriptionType descriptionType)
		{
			return BooleanUtil.ToYesNoLocalizableString(true);
		}

		public override string GetCaption()
		{
			return "Toggle";
		}

		public ToggleDesignPropertyValue(DesignPropertyValue container) : base(container)
		{

		}

	} // Class: ToggleDesignPropertyValue

} // Namespace: Zenranix.Modeler.WebUI.Forms.Widgets
