/*
 * Carries the StartResultType of a failed runtime start and turns it into a readable reason.
 */
using System;

namespace Zenranix.Modeler.RuntimeConnector
{
    public class StartupFailedException : Exception
    {
        public StartupFailedException(StartResultType type)
        {
            this.Type = type;
        }

        public StartResultType Type { get; private set; }

        public string GetReason()
        {
            return GetReason(this.Type);
        }

        /// <summary>
        /// Known failure types get a fixed message; any other value falls back to the enum member's
        /// name, so InvalidDbStructure returns "InvalidDbStructure".
        /// </summary>
        static string GetReason(StartResultType startResultType)
        {
            switch (startResultType)
            {
                case StartResultType.Unknown:
                    return "An unknown error occurred";

                case StartResultType.InvalidLicenseKeyFile:
                    return "Invalid license";

                case StartResultType.SecurityDisabled:
                    return "Cannot start in production or acceptance mode with security disabled";

                case StartResultType.StartupActionFailed:
                    return "An exception occurred while running the after-startup-action";

                case StartResultType.NoMobileInLicenseKey:
                    return "No license found for mobile. Mobile is enabled in this model, but an additional license is needed";

                default:
                    return startResultType.ToString();
            }
        }
    }
}
