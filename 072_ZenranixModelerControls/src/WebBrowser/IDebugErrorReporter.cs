/*
 * Reports an error by title and details, with an optional exception that may be null.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.WebBrowser
{
    public interface IDebugErrorReporter
    {
        void ReportError(string errorTitle, string errorDetails, [CanBeNull] Exception exception = null);
    }
}
