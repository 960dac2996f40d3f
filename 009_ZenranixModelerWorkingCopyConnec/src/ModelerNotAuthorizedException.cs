/*
 * Declares two exception types that only pass their message to the WorkingCopyConnectorException
 * base, so callers can catch each case separately.
 */
using System;

namespace Zenranix.Modeler.WorkingCopyConnector {
    public class ModelerNotAuthorizedException : WorkingCopyConnectorException {
        public ModelerNotAuthorizedException(String message) : base(message) {
        }
    }

    public class UserNotAuthorizedException : WorkingCopyConnectorException {
        public UserNotAuthorizedException(String message) : base(message) {
        }
    }
}
