using System;
using System.Linq;

namespace Zenranix.Modeler.Utility;

public static class ImageFormatUtil
{
    /// <summary>
    /// 137 is 0x89, matching the hex in the comment.
    /// </summary>
    private static readonly byte[] pngMagicBytes = [137, 0x50, 0x4E, 0x47];                     // 89 50 4E 47
    private static readonly byte[] jpgMagicBytes = [0xFF, 0xD8, 0xFF];                          // FF D8 FF
    private static readonly byte[] bmpMagicBytes = [0x42, 0x4D];                                // 42 4D (BM)
    private static readonly byte[] gifMagicBytes = [0x47, 0x49, 0x46];                          // 47 49 46 (GIF)
    private static readonly byte[] webPRiffMagicBytes = [0x52, 0x49, 0x46, 0x46];               // 52 49 46 46 (RIFF)
    private static readonly byte[] webpMagicBytes = [0x57, 0x45, 0x42, 0x50];                   // 57 45 42 50 at offset 8 (WEBP)

    // The following image formats don't have an exact magic bytes and do not have signature at the start
    // So implementing their verification here based on some assumptions, check the links bellow for more inforamation:
    // * https://developer.mozilla.org/en-US/docs/Web/Media/Guides/Formats/Image_types#svg
    // * https://openpreservation.org/news/what-does-that-image-start-with-identifying-file-types-by-their-magic-bytes-or-signatures/
    // * https://microsoft.github.io/microsoft-github-policy-service/preferences/identifying-file-type-by-magic-number

    public static bool IsPngImage(byte[] imageData) => MatchesMagicBytes(imageData, pngMagicBytes);

    public static bool IsJpgImage(byte[] imageData) => MatchesMagicBytes(imageData, jpgMagicBytes);

    public static bool IsBmpImage(byte[] imageData) => MatchesMagicBytes(imageData, bmpMagicBytes);

    public static bool IsGifImage(byte[] imageData) => MatchesMagicBytes(imageData, gifMagicBytes);

    /// <summary>
    /// Checks if the image data is a SVG (Scalable Vector Graphics) format.
    /// The implementation is rather wild because the format does not have an exact signature due to its textual nature.
    /// </summary>
    public static bool IsSvgImage(byte[] imageData)
    {
        if (imageData == null || imageData.Length == 0)
        {
            return false;
        }

        // Only the first 1000 bytes are decoded. A multibyte character cut at the end, or invalid
        // bytes, become replacement characters rather than throwing. Any XML declaration matches,
        // and both checks are case-sensitive.
        var stringPrefix = System.Text.Encoding.UTF8.GetString(imageData.Take(1000).ToArray());
        return stringPrefix.Contains("<?xml") || stringPrefix.Contains("<svg");
    }

    /// <summary>
    /// RIFF must sit at offset 0 and WEBP at offset 8. Bytes 4 to 7 hold the RIFF size and are not
    /// checked, so at least 12 bytes are needed.
    /// </summary>
    public static bool IsWebpImage(byte[] imageData) => MatchesMagicBytes(imageData, webPRiffMagicBytes) && MatchesMagicBytes(imageData, webpMagicBytes, startingPosition: 8);

    private static bool MatchesMagicBytes(ReadOnlySpan<byte> data, byte[] magicBytes, int startingPosition = 0)
    {
        // A null array becomes an empty span, so null or too-short data gives false. The length
        // test also keeps Slice from throwing.
        return data != null && data.Length >= startingPosition + magicBytes.Length && data.Slice(startingPosition, magicBytes.Length).SequenceEqual(magicBytes);
    }
}
