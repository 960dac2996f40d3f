/*
 * Registers named Eto styles for the sign-in views: instruction layouts, title and paragraph
 * labels, the panel, button row and additional-info label, link and layout. Each Style.Add pairs a
 * public name constant with a callback that Eto runs on a control of that type whose Style is set
 * to the name, so Init must run before views assign these names. Sizes and colours are private
 * constants; only the style names and the button spacing are exposed. The two paragraph-style
 * labels and the link share one font through GetCommonFont.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Eto;

namespace Zenranix.Modeler.UserManagement.Views
{
	public static class SignInStyling
	{
		/// <summary>
		/// Shared 8 px value, used as spacing inside the instructions column and as padding around
		/// the panel.
		/// </summary>
		private const int PADDING = 8;
		/// <summary>
		/// Fixed width of the instructions column; with the 48 and 32 side padding below, text gets
		/// 440 - 80 = 360 px.
		/// </summary>
		private const int CONTENT_WIDTH = 440;
		private const int SIGN_IN_INSTRUCTIONS_HORIZONTAL_PADDING = 40;
		private const int SIGN_IN_INSTRUCTIONS_PARAGRAPH_HEIGHT = 65;
		private const int SIGN_IN_BUTTONS_BOTTOM_PADDING = 20;

		/// <summary>
		/// Public, unlike the other sizes, so code outside this class can use it.
		/// </summary>
		public const int SIGN_IN_SPACING_BETWEEN_BUTTONS = 16;
		public const string SIGN_IN_FLOW_BUTTON_STYLE = "SignInFlowButtonStyle";
		public const string SIGN_IN_FLOW_HALF_WIDTH_BUTTON_STYLE = "SignInFlowHalfWidthButtonStyle";
		public const string SIGN_IN_WORK_OFFLINE_BUTTON_STYLE = "SignInWorkOfflineButtonStyle";
		public const string SIGN_IN_INSTRUCTIONS_STYLE = "SignInInstructionsStyle";
		public const string SIGN_IN_INSTRUCTIONS_TITLE_LABEL_STYLE = "SignInInstructionsTitleLabelStyle";
		public const string SIGN_IN_INSTRUCTIONS_DESCRIPTION_LABEL_STYLE = "SignInInstructionsDescriptionLabelStyle";
		public const string SIGN_IN_BUTTONS_LAYOUT_STYLE = "SignInButtonsLayoutStyle";
		public const string ADDITIONAL_INFO_LINK_STYLE = "AdditionalInfoLinkStyle";
		public const string ADDITIONAL_INFO_LABEL_STYLE = "AdditionalInfoLabelStyle";
		public const string ADDITIONAL_INFO_LAYOUT_STYLE = "AdditionalInfoLayoutStyle";
		public const string SIGN_IN_PANEL_STYLE = "SignInPanelStyle";

		/// <summary>
		/// Colours are parsed once from hex strings when the class is first used.
		/// </summary>
		private static readonly Color dialogBackgroundColor = Color.Parse("#FFFFFF");
		private static readonly Color instructionsDescriptionTitleTextColor = Color.Parse("#232B3B");
		private static readonly Color instructionsDescriptionParagraphTextColor = Color.Parse("#606671");

		public static void Init()
		{
			Style.Add<StackLayout>(SIGN_IN_INSTRUCTIONS_STYLE, stackLayout =>
			{
				stackLayout.Orientation = Orientation.Vertical;
				stackLayout.Width = CONTENT_WIDTH;
				// Eto Padding takes left, top, right, bottom, so only the sides are padded: 48
				// left, 32 right.
				stackLayout.Padding = new Padding(48, 0, 32, 0);
				stackLayout.Spacing = PADDING;
			});

			Style.Add<Label>(SIGN_IN_INSTRUCTIONS_TITLE_LABEL_STYLE, label =>
			{
				label.TextColor = instructionsDescriptionTitleTextColor;
				label.Font = FontScheme.Bold32px;
			});

			Style.Add<Label>(SIGN_IN_INSTRUCTIONS_DESCRIPTION_LABEL_STYLE, label =>
			{
				ApplyCommonInstructionsLabelStyle(label);
				// Fixed height reserves the same 65 px for the description whatever the text
				// length.
				label.Height = SIGN_IN_INSTRUCTIONS_PARAGRAPH_HEIGHT;
			});

			Style.Add<StackLayout>(SIGN_IN_PANEL_STYLE, stackLayout =>
			{
				stackLayout.Orientation = Orientation.Horizontal;
				stackLayout.Padding = PADDING;
				stackLayout.BackgroundColor = dialogBackgroundColor;
			});

			Style.Add<StackLayout>(SIGN_IN_BUTTONS_LAYOUT_STYLE, stackLayout =>
			{
				stackLayout.Orientation = Orientation.Horizontal;
				stackLayout.Spacing = SIGN_IN_SPACING_BETWEEN_BUTTONS;
				// Only the bottom edge is padded, leaving 20 px below the button row.
				stackLayout.Padding = new Padding(0, 0, 0, SIGN_IN_BUTTONS_BOTTOM_PADDING);
			});

			// Same colour and font as the description label, but without the fixed height.
			Style.Add<Label>(ADDITIONAL_INFO_LABEL_STYLE, label =>
			{
				ApplyCommonInstructionsLabelStyle(label);
			});

			Style.Add<LinkButton>(ADDITIONAL_INFO_LINK_STYLE, link =>
			{
				// Same font as the additional-info label, so the link matches the text next to it.
				link.Font = GetCommonFont();
			});

			Style.Add<StackLayout>(ADDITIONAL_INFO_LAYOUT_STYLE, stackLayout =>
			{
				stackLayout.Orientation = Orientation.Horizontal;
			});
		}

		/// <summary>
		/// Shared by the description and additional-info labels so both paragraphs look alike.
		/// </summary>
		private static void ApplyCommonInstructionsLabelStyle(Label label)
		{
			label.TextColor = instructionsDescriptionParagraphTextColor;
			label.Font = GetCommonFont();
		}

		private static Font GetCommonFont()
		{
			return FontScheme.Normal16px;
		}
	}
}
