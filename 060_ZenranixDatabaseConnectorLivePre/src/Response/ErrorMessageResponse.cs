/*
 * Shape of a structured error message: a translation code plus named values for it.
 */
#nullable disable

using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.LivePreview.Response;

public class ErrorMessageResponse
{
    public string Code { get; set; } = string.Empty;
    public Dictionary<string, string> Data { get; set; } = [];
}
