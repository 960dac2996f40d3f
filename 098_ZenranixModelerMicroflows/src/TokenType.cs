/*
 * Token classes; Unrecognized is 0 and so is the default value.
 */
namespace Zenranix.Modeler.Microflows;

public enum TokenType {
    Unrecognized,
    Keyword,
    Placeholder,
}
