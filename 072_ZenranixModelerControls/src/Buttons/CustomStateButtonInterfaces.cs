/*
 * Defines two contracts. The first is a view model for one visual state of a custom button,
 * holding its colors, border thickness, image layout, an Id, an exclusion flag and values stored
 * by string key. The second is a disposable image animation tied to a CustomStateButton, which
 * draws the image into a given rectangle.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Buttons;

public interface ICustomButtonStateViewModel
{
    Color BackgroundColor { get; set; }

    Color BorderColor { get; set; }

    Color TextColor { get; set; }

    float BorderThickness { get; set; }

    Image Image { get; set; }

    Size ImageSize { get; set; }

    ButtonImagePosition ImagePosition { get; set; }

    int ImageOffset { get; set; }

    string Id { get; }

    bool IsExcluded { get; set; }

    T GetValue<T>(string key);

    void SetValue<T>(string key, T value);
}

public interface ICustomStateButtonImageAnimation : IDisposable
{
    [UsedImplicitly] bool Enabled { get; set; }

    CustomStateButton CustomStateButton { get; set; }

    void DrawImage(Image image, RectangleF imageRectangle, Graphics graphics);
}
