/*
 * Lets an analytics scope report an outcome, either from a Result holding a value or a version
 * control error, or from that error alone.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract
{
    public interface IVersionControlAnalyticsScope : IAnalyticsScope
    {
        void Accept<TValue, TError>(Result<TValue, TError> result) where TError : VersionControlError;

        void AcceptError<TError>(TError error) where TError : VersionControlError;
    }
}
