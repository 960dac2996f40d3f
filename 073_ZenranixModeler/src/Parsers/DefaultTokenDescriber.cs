/*
 * Turns ANTLR token types, singly or as interval sets, into display names taken from the supplied
 * vocabulary.
 */
using Antlr4.Runtime;
namespace Zenranix.Modeler.Parsers;

internal record DefaultTokenDescriber(IVocabulary vocabulary) : ITokenDescriber
{
    public string Describe(int tokenType)
    {
        return vocabulary.GetDisplayName(tokenType);
    }

    public string Describe(Antlr4.Runtime.Misc.IntervalSet tokens)
    {
        // Each type in the set becomes its display name, and repeated names are dropped before the
        // list is passed on.
        return TokenDescriberUtil.Describe(tokens.ToIntegerList().Select(Describe).Distinct().ToList());
    }
}
