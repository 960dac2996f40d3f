using System;

namespace Zenranix.Modeler.Utility {
    /// <summary>
    /// Keeps URI checks in one place so that links taken from text are screened before they are
    /// opened.
    /// </summary>
    public interface IUriValidator {
        /// <summary>
        /// Check if given Uri is an absolute uri with HTTP or HTTPS scheme.
        /// Also removes special characters that are not supported in links from start of url.
        /// </summary>
        /// <param name="uri">Uri to be validated.</param>
        /// <returns>Valid external uri  if strings ends with absolute url, otherwise returns null</returns>
        Uri GetValidUri (string uri);

        /// <summary>
        /// Checks if URI scheme is in given schemes
        /// </summary>
        /// <param name="uri">String representing URI</param>
        /// <param name="allowHttp">True if http:// should be supported</param>
        /// <param name="allowHttps">True if https:// should be supported</param>
        /// <param name="allowFile">True if file:// should be supported</param>
        /// <returns></returns>
        bool IsAllowed(string uri, bool allowHttp, bool allowHttps, bool allowFile);
    }
}
