namespace Zenranix.Modeler.Extensibility.Manifest;

/// <summary>
/// Why a manifest parser did not return a manifest: the manifest is of another extension type,
/// or it is malformed (with a message telling what is wrong).
/// </summary>
public sealed record ParseError(ParseResult ParseResult, string ErrorMessage);
