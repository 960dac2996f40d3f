/*
 * Holds an ordered list of rich text message definitions built through chainable Add methods. For
 * example, vm.AddTitle(t).AddText(p) yields a title followed by a paragraph. Every change to the
 * list recomputes Visible and raises a Messages change, which RichTextMessageControl uses to
 * rebuild its content.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.Messages;

public class RichTextMessageViewModel : ViewModel
{
    private bool visible;
    public bool Visible
    {
        get { return visible; }
        // The setter is private because visibility follows only from whether any messages exist.
        private set { SetField(ref visible, value); }
    }

    /// <summary>
    /// Exposed as a read-only sequence, so callers can change it only through the Add methods and
    /// Clear.
    /// </summary>
    public IEnumerable<RichTextMessageDefinition> Messages => messages.AsEnumerable();
    private readonly ObservableCollection<RichTextMessageDefinition> messages = new ObservableCollection<RichTextMessageDefinition>();

    public RichTextMessageViewModel()
    {
        messages.CollectionChanged += (s, e) =>
        {
            // Visible is updated before Messages is announced, so listeners see the new
            // visibility; clearing the list hides the view.
            Visible = messages.Any();
            OnPropertyChanged(nameof(Messages));
        };
    }

    public void Clear()
    {
        messages.Clear();
    }

    public RichTextMessageViewModel AddText(string text)
    {
        return Add(RichTextMessageDefinition.CreateParagraph(text));
    }

    public RichTextMessageViewModel AddExternalLink(string text, Uri uri, string subject, string feature)
    {
        return Add(RichTextMessageDefinition.CreateExternalLink(text, uri, subject, feature));
    }
            
    public RichTextMessageViewModel AddInternalLink(string text, Action action)
    {
        return Add(RichTextMessageDefinition.CreateInternalLink(text, action));
    }
            
    public RichTextMessageViewModel AddTitle(string title)
    {
        return Add(RichTextMessageDefinition.CreateTitle(title));
    }

    public RichTextMessageViewModel AddImage(Image image, Size? imageSize = null)
    {
        return Add(RichTextMessageDefinition.CreateImage(image, imageSize));
    }
            
    public RichTextMessageViewModel AddEmptyExpandedPanel()
    {
        return Add(RichTextMessageDefinition.CreateEmptyExpandedPanel());
    }

    private RichTextMessageViewModel Add(RichTextMessageDefinition message)
    {
        messages.Add(message);
        // Returns this so that calls can be chained.
        return this;
    }
}
