/*
 * Registers named Eto styles for the feedback survey popup. Controls pick up a style by setting
 * their Style property to one of the name constants here. Padding and spacing share the single
 * SPACING value, and colours come from the survey section of the colour scheme.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Theming;


namespace Zenranix.Modeler.Core.View.Feedback
{
    [StylesInitializer(int.MaxValue)]
    public static class SurveyStyling
    {
        /// <summary>
        /// Used for both padding and stack spacing, so changing it rescales every gap in the popup
        /// together.
        /// </summary>
        private const int SPACING = 8;
        private const int BODY_HEIGHT = 300;
        private const int SUCCESS_IMAGE_HEIGHT = 86;
        private const int SUCCESS_IMAGE_WIDTH = 100;
        internal const int WIDTH = 400;
        internal const string BODY_STYLE = "SurveyBodyStyle";
        internal const string CLOSE_BUTTON_STYLE = "SurveyCloseButtonStyle";
        internal const string CONTENT_STYLE = "SurveyContentStyle";
        internal const string FOOTER_STYLE = "SurveyFooterStyle";
        internal const string HEADER_STYLE = "SurveyHeaderStyle";
        internal const string NEXT_BUTTON_STYLE = "SurveyNextButtonStyle";
        internal const string POPUP_STYLE = "SurveyPopupStyle";
        internal const string SEPARATOR_STYLE = "SurveySeparatorStyle";
        internal const string SUCCESS_IMAGE_STYLE = "SurveySuccessImageStyle";

        public static void Init()
        {
            // The body has a fixed height of 300, so the popup keeps its size when its content
            // changes.
            Style.Add<Panel>(BODY_STYLE, stackLayout =>
            {
                stackLayout.Height = BODY_HEIGHT;
                stackLayout.Padding = new Padding(SPACING);
            });
            // The close icon is set for every state; only the pressed and hover backgrounds
            // differ.
            Style.Add<CustomStateButton>(CLOSE_BUTTON_STYLE, closeButton =>
            {
                closeButton.Size = new Size(16, 16);
                closeButton.CornerRadius = 2f;
                closeButton.ForAllStates(s =>
                {
                    s.Image = EtoIcons.Close;
                }, true);
                closeButton.PressedState.BackgroundColor = ColorScheme.Survey.Background.CloseButtonPressed;
                closeButton.HoverState.BackgroundColor = ColorScheme.Survey.Background.CloseButtonHover;
            });
            Style.Add<StackLayout>(CONTENT_STYLE, stackLayout =>
            {
                stackLayout.Spacing = SPACING;
            });
            Style.Add<StackLayout>(HEADER_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.Padding = new Padding(SPACING);
            });
            Style.Add<Panel>(FOOTER_STYLE, panel =>
            {
                panel.Padding = new Padding(SPACING);
            });
            // A panel one pixel high with no padding, acting as a horizontal divider line.
            Style.Add<Panel>(SEPARATOR_STYLE, panel =>
            {
                panel.BackgroundColor = ColorScheme.Survey.Background.Separator;
                panel.Height = 1;
                panel.Padding = Padding.Empty;
            });
            // Stretch alignment makes each child fill the popup's width.
            Style.Add<StackLayout>(POPUP_STYLE, stackLayout =>
            {
                stackLayout.BackgroundColor = ColorScheme.Survey.Background.Default;
                stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            });

            // Fixed 100 by 86 size for the success image.
            Style.Add<ImageView>(SUCCESS_IMAGE_STYLE, image =>
            {
                image.Width = SUCCESS_IMAGE_WIDTH;
                image.Height = SUCCESS_IMAGE_HEIGHT;
            });
        }
    }
}
