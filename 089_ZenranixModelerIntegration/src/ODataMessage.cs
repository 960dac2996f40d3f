/*
 * Wraps a string as an in-memory OData response message so that OData readers can parse it. The
 * content is encoded as UTF-8 into a memory stream. The headers are fixed to one XML content type,
 * the status defaults to 200, and SetHeader ignores writes.
 */
using Microsoft.Data.OData;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.Integration
{
    public class ODataMessage : IODataResponseMessage, IDisposable
    {
        private readonly Stream stream;

        public int StatusCode { get; set; } = 200;

        public ODataMessage(string content)
        {
            // GetStream returns this same stream on every call, so a second reader starts where
            // the first one stopped.
            stream = new MemoryStream(Encoding.UTF8.GetBytes(content));
        }

        public string GetHeader(string headerName)
        {
            // Header names are matched ignoring case. An unknown header yields a default pair,
            // whose Value is null.
            return Headers.FirstOrDefault(h => h.Key.EqualsIgnoreCase(headerName)).Value;
        }

        public void SetHeader(string headerName, string headerValue)
        {

        }

        public Stream GetStream()
        {
            return stream;
        }

        public IEnumerable<KeyValuePair<string, string>> Headers => new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("Content-Type", "application/xml;charset=utf-8")
        };

        /// <summary>
        /// The message owns the stream, so disposing the message also closes the content.
        /// </summary>
        public void Dispose()
        {
            stream?.Dispose();
        }
    }
}
