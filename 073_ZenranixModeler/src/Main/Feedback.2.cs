using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// This part of the main window handles sending feedback. It sends the feedback to the feedback webservice.
    /// </summary>
    public class Feedback : IFeedback
    {
        /// <summary>
        /// Ten minutes, in milliseconds, so that large attachments can finish uploading.
        /// </summary>
        private const int TEN_MINUTES = 10 * 60 * 1000;
        private const string ZENRANIX_5_FEEDBACK_PROJECT_ID = "<feedback-project-id>";

        private readonly string userName;
        private readonly string emailAddress;
        private readonly string userAgent;

        /// <summary>
        /// This method does all the work to submit the feedback.
        /// </summary>
        public bool Send()
        {
            // Any failure, whether network, HTTP status or response parsing, is reported to the
            // user as a dialog, and the method returns false instead of throwing.
            try
            {
                ProgressUtil.Do("Sending feedback...", DoSendPostRequest);
                return true;
            }
            catch (Exception ex)
            {
                Dialogs.Info("Sending feedback failed. Please check your internet connection." + Environment.NewLine + Environment.NewLine + "Alternatively, you can send your feedback through the Zenranix Support Portal.", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Gather all the feedback data and post it to the server.
        /// </summary>
        private void DoSendPostRequest()
        {
            // The body is built first because its length and boundary must be known before the
            // headers are set.
            var requestData = GetRequestData(out var contentType);
            var webReq = (HttpWebRequest)WebRequest.Create("https://portal.example/submitissue/");
            webReq.Timeout = TEN_MINUTES;
            webReq.ReadWriteTimeout = TEN_MINUTES;
            webReq.Method = "POST";
            webReq.KeepAlive = true;
            webReq.ContentType = contentType;
            // ContentLength must match the bytes written exactly, or the request fails.
            webReq.ContentLength = requestData.Length;
            webReq.GetRequestStream().Write(requestData, 0, requestData.Length);

            using (var webResponse = (HttpWebResponse)webReq.GetResponse())
            {
                var httpStatusCode = webResponse.StatusCode;
                // Any status other than 200 counts as a failure, even another 2xx status.
                if (httpStatusCode != HttpStatusCode.OK)
                {
                    throw new ApplicationException("Received HTTP status code " + httpStatusCode);
                }

                var responseStream = webResponse.GetResponseStream();
                if (responseStream == null)
                {
                    throw new ApplicationException("Could not create stream from response.");
                }

                string response = new StreamReader(responseStream).ReadToEnd();
                // A successful response body must be just the numeric issue id. For example,
                // "1234" is shown to the user as item #1234.
                if (!int.TryParse(response, out int issueId))
                {
                    throw new ApplicationException("Malformed response: " + response);
                }

                Dialogs.Info(string.Format("Thank you for your feedback. Feedback item #{0} has been submitted successfully.", issueId));
            }
        }

        /// <summary>
        /// This part of the code checks what should be in the different parts of the post messages.
        /// This function appends all feedback data and the uploaded file (if it exists) to the stream.
        /// </summary>
        private byte[] GetRequestData(out string contentType)
        {
            using (var postDataStream = new MemoryStream())
            {
                // With no attachment, UploadFilePath is "", and the file part is skipped later on.
                var fileExt = Path.GetExtension(UploadFilePath);
                var fileMime = Zenranix.Modeler.MimeTypes.GetMimeType(fileExt);
                string formDataBoundary = WriteUploadFileData(postDataStream, "fileupload", UploadFilePath, fileMime, GetParameterMap());
                contentType = $"multipart/form-data; boundary={formDataBoundary}";
                return postDataStream.ToArray();
            }
        }

        /// <summary>
        /// Returns a map between the names of sprintr form fields and the values given by the user or hardcoded inside the
        /// application.
        /// </summary>
        private Dictionary<string, string> GetParameterMap()
        {
            // The order of the dictionary entries is the order in which the form fields are
            // written.
            return new Dictionary<string, string>
            {
                // NOTE: please keep the ordering!
                {"apiversion", "1.0"},
                {"application", ZENRANIX_5_FEEDBACK_PROJECT_ID},
                {"username", userName},
                {"emailaddress", emailAddress},
                {"issuetype", Type.ToLowerString()},
                {"shortname", Subject},
                {"description", Details},
                {"browser", userAgent},
                {"form", ""},
                {"img", ""} // these fields are still required by the API
            };
        }

        public Feedback(string emailAddress, string userAgent)
        {
            this.userAgent = userAgent;
            this.emailAddress = emailAddress;
            // The user name comes from the part of the address before '@', or from the whole
            // address if there is no '@'.
            userName = this.emailAddress.Contains("@")
                ? this.emailAddress.Substring(0, this.emailAddress.IndexOf("@", StringComparison.InvariantCulture))
                : this.emailAddress;
            // Dots become spaces and the result is title-cased. For example, "jan.de.vries"
            // becomes "Jan de Vries", because "de" is one of the listed words passed to TitleCase.
            userName = Zenranix.Modeler.Utility.StringUtil.TitleCase(userName.Replace('.', ' '), "van", "de", "der", "den", "het", "'t");
            Type = FeedbackType.Issue;
            Subject = "";
            Details = "";
            UploadFilePath = "";
        }

        public FeedbackType Type { get; set; }

        public string Subject { get; set; }
        
        public string Details { get; set; }

        public string UploadFilePath { get; set; }

        /// <summary>
        /// Write the file upload data to the post stream.
        /// </summary>
        /// <param name="requestStream">The stream to write to.</param>
        /// <param name="fileParameterName">Name of the form field for the file upload.</param>
        /// <param name="filePath">The file to upload.</param>
        /// <param name="fileContentType">The MIME type of the file.</param>
        /// <param name="formData">Other post form data to pass to the server.</param>
        /// <returns>Returns the form data boundary.</returns>
        private static string WriteUploadFileData(Stream requestStream, string fileParameterName, string filePath, string fileContentType,
            Dictionary<string, string> formData)
        {
            // The boundary is built from the current tick count, written in hex, after a run of
            // dashes.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

            // Each field is preceded by a CRLF plus boundary line. Keys and values are written as
            // UTF-8 without escaping.
            foreach (string key in formData.Keys)
            {
                requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                string formItem = string.Format("Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}", key, formData[key]);
                byte[] formItemBytes = Encoding.UTF8.GetBytes(formItem);
                requestStream.Write(formItemBytes, 0, formItemBytes.Length);
            }

            // The file part is written only when a path is given. A missing file throws here, and
            // Send then reports the failure.
            if (!string.IsNullOrEmpty(filePath))
            {
                requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                string header = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n",
                    fileParameterName, Path.GetFileName(filePath), fileContentType);
                byte[] headerBytes = Encoding.UTF8.GetBytes(header);
                requestStream.Write(headerBytes, 0, headerBytes.Length);

                using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    var buffer = new byte[4096];
                    int bytesRead;
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        requestStream.Write(buffer, 0, bytesRead);
                    }
                }
            }

            byte[] endBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
            requestStream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
            // The stream is closed here as well as by the caller's using block. ToArray still
            // works on a closed MemoryStream.
            requestStream.Close();
            return boundary;
        }
    }
}
