using System.Text.Json;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi.Client;

/// <summary>
/// Represents an error that occurred while using the Zenranix AppStore client.
/// </summary>
/// <param name="AppId">The ID of the app for which the error occurred. Can be null.</param>
/// <param name="Uri">The URI associated with the error. Can be null.</param>
/// <param name="Version">The version of the app for which the error occurred. Can be null.</param>
/// <param name="Message">The error message. This will be JSON formatted if it is sourced from the backend, example: "{ "message": "Api key is no longer valid"}"</param>
/// <param name="Exception">The exception that is the underlying cause of the error, if any. Can be null.</param>
public record AppStoreClientError(string? AppId, Uri? Uri, string? Version, string Message, Exception? Exception = null);
