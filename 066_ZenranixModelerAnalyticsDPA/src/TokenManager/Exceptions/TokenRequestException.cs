/*
 * Token manager error that keeps the underlying exception, such as a failure while reading the
 * token response.
 */
using System;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager.Exceptions
{
    public class TokenRequestException: TokenManagerException
    {
        public TokenRequestException(string message, Exception ex): base(message, ex)
        {
        }
    }
}
