/*
 * Renders a label's content from a sequence of text parts as a WPF TextBlock, where highlighted
 * parts get a themed highlight background and the primary text color. The handler replaces the Eto
 * label's content each time new parts arrive.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Media;
using Eto.Wpf;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Highlighting;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
    public class HighlightingLabelHandler : LabelHandler, HighlightingLabel.IHighlightingLabelHandler
    {
        /// <summary>
        /// Both brushes are created once, from the theme colors read when the class is first used,
        /// and are shared by every instance.
        /// </summary>
        private static readonly System.Windows.Media.SolidColorBrush highlightBrush = new System.Windows.Media.SolidColorBrush(Eto.Wpf.WpfConversions.ToWpf(ColorScheme.Text.Highlight));
        private static readonly System.Windows.Media.SolidColorBrush primaryTextColorBrush = new System.Windows.Media.SolidColorBrush(Eto.Wpf.WpfConversions.ToWpf(ColorScheme.Text.Primary));

        public void UpdateContent(IEnumerable<HighlightingTextPart> textParts)
        {
            var textBlock = new System.Windows.Controls.TextBlock();
            // Runs are appended in input order, so an empty sequence yields an empty TextBlock.
            foreach (HighlightingTextPart textPart in textParts)
            {
                switch (textPart.Mode)
                {
                    case HighlightingTextPartMode.Normal:
                        textBlock.Inlines.Add(new Run(textPart.Text));
                        break;
                    case HighlightingTextPartMode.Highlight:
                        textBlock.Inlines.Add(new Run(textPart.Text)
                            {Background = highlightBrush, Foreground = primaryTextColorBrush});
                        break;
                    // Any mode other than Normal or Highlight throws, and the content is left
                    // unchanged.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // A new TextBlock replaces the whole content on every call.
            Control.Content = textBlock;
        }
    }
}
