/*
 * Immutable positional record carrying an error's status code, title and detail text.
 */
namespace Zenranix.Modeler.ProServiceConnector.Stories;

public record ProjectsServiceErrorResponse(
    int Status,
    string Title,
    string Detail
);
