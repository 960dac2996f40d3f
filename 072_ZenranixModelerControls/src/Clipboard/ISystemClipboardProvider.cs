/*
 * Reads and writes clipboard text and raw bytes, with byte data stored and read under a clipboard
 * type string.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Clipboard;

public interface ISystemClipboardProvider
{
    [PublicAPI]
    void SetText(string text);

    void SetData(byte[] data, string clipboardType);

    [PublicAPI]
    string GetText();

    byte[] GetData(string clipboardType);
}
