/*
 * Carries an ANTLR RecognitionException as a property of a plain Exception; the message and inner
 * exception stay at their defaults.
 */
using System;
using Antlr.Runtime;

// ReSharper disable once CheckNamespace
namespace Zenranix.Modeler.Utility
{
    public class WrappedRecognitionException : Exception
    {
        public RecognitionException RecognitionException { get; }

        public WrappedRecognitionException(RecognitionException recognitionException)
        {
            RecognitionException = recognitionException;
        }
    }
}
