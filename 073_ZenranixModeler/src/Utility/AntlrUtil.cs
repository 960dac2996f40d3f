/*
 * Number parsing helpers for ANTLR grammar code. An overflowing literal becomes a
 * RecognitionException tied to the given token stream, so it is reported as a parse error. Other
 * parse exceptions propagate unchanged.
 */
using System;
using Antlr.Runtime;

namespace Zenranix.Modeler.Utility
{
    public static class AntlrUtil
    {
        public static long ParseLong(string text, ITokenStream input)
        {
            try
            {
                return long.Parse(text);
            }
            catch (OverflowException)
            {
                throw new RecognitionException("Number " + text + " is too large.", input);
            }
        }

        public static double ParseDouble(string text, ITokenStream input)
        {
            try
            {
                return Convert.ToDouble(text, DoubleUtil.InvariantNumberFormatInfo);
            }
            catch (OverflowException)
            {
                throw new RecognitionException("Number " + text + " is too large.", input);
            }
        }

    }
}
