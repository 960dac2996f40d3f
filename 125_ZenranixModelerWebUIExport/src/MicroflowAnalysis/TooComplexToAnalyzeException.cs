/*
 * Thrown to abandon analysing a microflow; it carries no message or extra data.
 */
using System;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
    internal class TooComplexToAnalyzeException : Exception
    {
        public TooComplexToAnalyzeException()
        {
        }
    }
}
