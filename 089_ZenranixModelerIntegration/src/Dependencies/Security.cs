/*
 * Maps REST authentication kinds onto the service security type model.
 */
using System;

namespace Zenranix.Modeler.Integration.Dependencies {

    public static class Security {
        public static ServiceSecurityType ToServiceSecurityType(this RestAuthenticationType auth) {
            switch (auth) {
                case RestAuthenticationType.Basic:
                    return new ServiceSecurityType { Type = SecurityType.Basic };
                case RestAuthenticationType.Session:
                    return new ServiceSecurityType { Type = SecurityType.Session };
                // Microflow authentication is reported as the Custom security type.
                case RestAuthenticationType.Microflow:
                    return new ServiceSecurityType { Type = SecurityType.Custom };
                // Any other value, including an integer cast to the enum that matches no case,
                // throws a plain Exception.
                default:
                    throw new Exception("Invalid RestAuthenticationType");
            }
        }
    }
}
