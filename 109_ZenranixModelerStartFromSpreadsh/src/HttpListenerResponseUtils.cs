using System.Net;

namespace Zenranix.Modeler.StartFromSpreadsheet;

/// <summary>
/// Ends a wizard request: every method sends its answer and closes the response.
/// </summary>
public static class HttpListenerResponseUtils
{
    /// <summary>
    /// Sends the whole content of the stream as a JSON body with status 200.
    /// </summary>
    public static void SendJsonAndClose(HttpListenerResponse response, MemoryStream json)
    {
        response.StatusCode = (int)HttpStatusCode.OK;
        response.ContentType = "application/json";
        response.ContentLength64 = json.Length;
        json.WriteTo(response.OutputStream);
        response.Close();
    }

    public static void SendNoBodyAndClose(HttpListenerResponse response, int statusCode)
    {
        response.StatusCode = statusCode;
        response.ContentLength64 = 0;
        response.Close();
    }
}
