/*
 * Base exception for token retrieval errors, with or without an inner exception.
 */
using System;

namespace Zenranix.Modeler.Analytics.DPA.TokenManager.Exceptions;
public class TokenManagerException : Exception
{
    public TokenManagerException(string message, Exception ex) : base(message, ex) { }
    public TokenManagerException(string message) : base(message) { }
}
