/*
 * An ANTLR string stream whose lookahead gives the lexer upper-cased characters, so OQL keywords
 * match whatever case was typed; OqlQuery.CreateLexer builds its lexer over this stream.
 */
using System;
using Antlr.Runtime;

namespace Zenranix.Modeler.DataStorage.Oql
{
    public class CaseInsensitiveStringStream : ANTLRStringStream
    {
        public CaseInsensitiveStringStream()
        {
        }

        public CaseInsensitiveStringStream(string input)
       : base(input)
        {
        }

        public CaseInsensitiveStringStream(char[] data, int numberOfActualCharsInArray)
          : base(data, numberOfActualCharsInArray)
        {
        }

        public override int LA(int i)
        {
            if (i == 0)
                return 0;
            // LA(-1) becomes offset zero: with p = 3, LA(1) reads data[3] and LA(-1) reads
            // data[2]; reading past the end yields -1.
            if (i < 0)
                ++i;
            if (p + i - 1 >= n)
                return -1;
            return Char.ToUpperInvariant(data[p + i - 1]);
        }
    }
}
