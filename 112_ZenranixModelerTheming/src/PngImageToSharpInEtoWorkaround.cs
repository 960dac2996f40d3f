/*
 * Cuts the pHYs chunk, which holds pixel density, out of PNG data and keeps every other byte in
 * order. RemoveDpiData finds the chunk type with FindByteSequence, reads its big-endian length
 * with ReadLength, and copies the bytes before and after the chunk into a shorter array. Data that
 * is not PNG, has no pHYs chunk followed by IDAT, or fails during the cut is returned as the same
 * array.
 */
using System;
using System.Buffers.Binary;
using System.Text;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming
{
    internal class PngImageToSharpInEtoWorkaround
    {
        /// <summary>
        /// IsPng compares only these first four signature bytes.
        /// </summary>
        private static readonly byte[] pngMagicBytes = { 0x89, 0x50, 0x4E, 0x47 }; // Начало PNG
        private static readonly byte[] pHYsChunkHeaderBytes = Encoding.ASCII.GetBytes("pHYs");
        private static readonly byte[] IDATChunkHeaderBytes = Encoding.ASCII.GetBytes("IDAT");

        public static byte[] RemoveDpiData([NotNull] byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));
            if (!IsPng(data)) // Modifying not needed - wrap and be happy
                return data;

            try
            {
                // The search starts after the compared signature bytes. A match is the chunk type,
                // and the chunk's 4-byte length field sits just before it.
                var headerIndex = FindByteSequence(data, pngMagicBytes.Length, pHYsChunkHeaderBytes);
                if (headerIndex == -1) // Modifying not needed - wrap and be happy
                    return data;
                // IDAT is searched from the pHYs position, so a found IDAT is never before it;
                // this early return only fires when no IDAT follows, giving -1.
                var IDATIndex = FindByteSequence(data, headerIndex, IDATChunkHeaderBytes);
                if (headerIndex > IDATIndex)
                    return data;

                var pHYsChunkContentLength = ReadLength(data, headerIndex); // Should always be 9 in PNG's produced by Eto

                const int pHYsChunkLengthBytes = 4;
                const int pHYsChunkCrcBytes = 4;
                // The whole chunk is length field plus type plus content plus CRC. For a content
                // length of 9 that is 4 + 4 + 9 + 4 = 21 bytes.
                var pHYsChunkSize = pHYsChunkLengthBytes + pHYsChunkHeaderBytes.Length + pHYsChunkContentLength + pHYsChunkCrcBytes;
                // For example, with the type found at 37 the chunk spans 33 up to 54. The result
                // is 21 bytes shorter, and bytes from 54 onward move to 33.
                var pHysChunkStartIndex = headerIndex - pHYsChunkLengthBytes;
                var pHysChunkEndIndex = pHysChunkStartIndex + pHYsChunkSize;

                var newLength = data.Length - pHYsChunkSize;
                var result = new byte[newLength];

                Array.Copy(data, 0, result, 0, pHysChunkStartIndex);
                Array.Copy(data, pHysChunkEndIndex, result, pHysChunkStartIndex, result.Length - pHysChunkStartIndex);

                return result;
            }
            catch (Exception)
            {
                // Any failure, such as a length field that runs past the end of the array, falls
                // back to the unmodified input.
                return data; // return original value
            }
        }

        internal static int FindByteSequence(byte[] bytes, int start, byte[] sequence)
        {
            if (start >= bytes.Length || sequence == null || sequence.Length == 0)
                return -1;

            var result = new ReadOnlySpan<byte>(bytes).Slice(start).IndexOf(sequence);
            
            // An index found within the slice is shifted by start, so callers get a position in
            // the whole array.
            return result == -1 ? result : start + result;
        }

        private static int ReadLength(byte[] data, int chunkHeaderIndex)
        {
            var lengthIndex = chunkHeaderIndex - 4;
            var value = BitConverter.ToInt32(data, lengthIndex);

            // PNG lengths are big-endian, so on little-endian hosts the value read by BitConverter
            // has its bytes reversed.
            if (!BitConverter.IsLittleEndian) 
                return value;

            return BinaryPrimitives.ReverseEndianness(value);
        }

        private static bool IsPng(byte[] input)
        {
            if (input.Length <= pngMagicBytes.Length)
                return false;

            for (int i = 0; i < pngMagicBytes.Length; i++)
            {
                if (input[i] != pngMagicBytes[i])
                    return false;
            }

            return true;
        }
    }
}
