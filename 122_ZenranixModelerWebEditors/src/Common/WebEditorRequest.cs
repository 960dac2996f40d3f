/*
 * Wraps one HttpListener request and response with its path segments and cancellation token,
 * giving editor handlers helpers to read the body as text or JSON and to send replies. Each writer
 * first calls Ok to set status 200 and the content type, then writes to the output stream.
 */
using System;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Zenranix.Modeler.Utility.Web;

namespace Zenranix.Modeler.WebEditors.Common;

public record WebEditorRequest(string[] Segments, HttpListenerRequest WebRequest, HttpListenerResponse WebResponse, CancellationToken CancellationToken)
{
    public string HttpMethod => WebRequest.HttpMethod;

    public bool HasBody => WebRequest.HasEntityBody;

    /// <summary>
    /// Prefix match ignoring case, so "application/json; charset=utf-8" also counts.
    /// </summary>
    public bool HasJsonBody => HasBody && !string.IsNullOrEmpty(WebRequest.ContentType) && WebRequest.ContentType.StartsWith("application/json", StringComparison.InvariantCultureIgnoreCase);

    public string GetBody()
    {
        // Disposing the reader also closes the request input stream, so the body can be read only
        // once.
        using var reader = new StreamReader(WebRequest.InputStream);
        return reader.ReadToEnd();
    }

    public JsonNode? GetBodyAsJson()
    {
        // Returns null when the body is absent or not JSON.
        if (HasJsonBody)
        {
            return JsonNode.Parse(GetBody());
        }
        return null;
    }

    public T? GetBodyAsJson<T>()
        where T : class
    {
        if (HasJsonBody)
        {
            return WebJsonSerializer.Deserialize<T>(GetBody());
        }
        return null;
    }

    public void Write(byte[] data, string? contentType)
    {
        Ok(contentType);
        WebResponse.OutputStream.Write(data, 0, data.Length);
    }

    public void WriteFileContent(string content, string contentType = "text/plain")
    {
        Ok(contentType);
        // Disposing the writer flushes the text and closes the output stream.
        using (var writer = new StreamWriter(WebResponse.OutputStream))
        {
            writer.Write(content);
        }
    }

    public void WriteJson(object? body)
    {
        Ok("application/json; encoding=utf-8");
        using var jsonWriter = new Utf8JsonWriter(WebResponse.OutputStream);
        WebJsonSerializer.Serialize(jsonWriter, body);
    }

    public void WriteJson(Action<Utf8JsonWriter> writeAction)
    {
        Ok("application/json; encoding=utf-8");
        using var jsonWriter = new Utf8JsonWriter(WebResponse.OutputStream);
        writeAction(jsonWriter);
    }

    private void Ok(string? contentType = null)
    {
        // A null content type keeps whatever the response already had.
        WebResponse.StatusCode = (int)HttpStatusCode.OK;
        if (contentType != null)
        {
            WebResponse.ContentType = contentType;
        }
    }
}
