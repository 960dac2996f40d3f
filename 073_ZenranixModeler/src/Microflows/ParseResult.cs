/*
 * Pairs a recognized token with the offset in the parsed text where it starts; the tokenizer sorts
 * by this offset and cuts the text there.
 */
namespace Zenranix.Modeler.Microflows;

public readonly struct ParseResult
{
    public ParseResult(int position, Token token)
    {
        Position = position;
        Token = token;
    }

    public int Position { get; }
    public Token Token { get; }
}
