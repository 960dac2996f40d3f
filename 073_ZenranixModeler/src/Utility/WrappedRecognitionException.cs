/*
 * Carries an ANTLR RecognitionException as a property of a plain Exception, with no message or
 * inner exception set.
 */
using System;
using Antlr.Runtime;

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
