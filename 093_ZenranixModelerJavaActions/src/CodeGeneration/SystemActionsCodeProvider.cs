/*
 * Recognizes three Java actions of the System module and supplies fixed Java source for them. Each
 * stored identifier is resolved with the action under test and compared to it by Equals.
 * IsSystemAction and GetManualCode test the same three identifiers in the same order. So an action
 * that passes IsSystemAction always gets code, and any other action makes GetManualCode throw
 * InvalidOperationException. Each code builder passes import lines and tab-indented body lines to
 * the IManualCodeFactory.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration {
    [Service]
    public class SystemActionsCodeProvider : ISystemActionsCodeProvider {
        private readonly IManualCodeFactory manualCodeFactory;
        /// <summary>
        /// Identifiers are static and shared by every instance; they name the module by
        /// SystemModule.ModuleId plus the action name string.
        /// </summary>
        private static readonly JavaActionIdentifier activateLicenseJavaId = new JavaActionIdentifier(
            SystemModule.ModuleId,
            "ActivateLicenseJava"
        );

        private static readonly JavaActionIdentifier resetLicenseJavaId = new JavaActionIdentifier(
            SystemModule.ModuleId, "ResetLicenseJava");

        private static readonly JavaActionIdentifier verifyPasswordId = new JavaActionIdentifier(
            SystemModule.ModuleId, "VerifyPassword");

        public SystemActionsCodeProvider(IManualCodeFactory manualCodeFactory) {
            this.manualCodeFactory = manualCodeFactory;
        }

        public bool IsSystemAction(IJavaAction action) {
            return action.Equals(activateLicenseJavaId.Resolve(action)) ||
                   action.Equals(resetLicenseJavaId.Resolve(action)) ||
                   action.Equals(verifyPasswordId.Resolve(action));
        }

        public IManualCode GetManualCode(IJavaAction action) {
            if (action.Equals(activateLicenseJavaId.Resolve(action))) {
                return GetActivateLicenseCode();
            } else if (action.Equals(resetLicenseJavaId.Resolve(action))) {
                return GetResetLicenseCode();
            } else if (action.Equals(verifyPasswordId.Resolve(action))) {
                return GetVerifyPasswordCode();
            } else {
                // The message is built from the action's description so the failing action can be
                // identified.
                throw new InvalidOperationException(Description.TypeAndName(action, false, true) + " is not a System Action");
            }
        }

        private IManualCode GetActivateLicenseCode() {
            // The second import is the Java qualified name of the UserLimitation entity, resolved
            // with a null argument, which lets the body refer to UserLimitation unqualified.
            var imports = new List<string>{
                "import com.zenranix.core.Core;",
                "import " + CodeGenerationUtil.JavaQualifiedName(
                    SystemModule.UserLimitationId.Resolve<IEntity>(null)) +
                ";"
            };
            // Body lines start with two tabs to sit inside the generated method and use
            // licenseInformation, so the generated method must supply a variable of that name.
            var body = new List<string>{
                "\t\taddRefreshClass(UserLimitation.getType());",  "\t\treturn Core.activateLicense(licenseInformation.getZenranixObject());"
            };
            return manualCodeFactory.Create(imports, body);
        }

        private IManualCode GetResetLicenseCode() {
            var imports = new List<string>{
                "import com.zenranix.core.Core;"
            };
            // Resets the license, requests a refresh of that object by its id, then returns true
            // unconditionally.
            var body = new List<string>{
                "\t\tCore.resetLicense(licenseInformation.getZenranixObject());", "\t\taddRefreshObjectFeedback(licenseInformation.getZenranixObject().getId());",  "\t\treturn true;"
            };
            return manualCodeFactory.Create(imports, body);
        }

        private IManualCode GetVerifyPasswordCode() {
            var imports = new List<string>{
                "import com.zenranix.core.Core;",
                "import com.zenranix.systemwideinterfaces.core.IUser;"
            };
            // The null check short-circuits, so an unknown userName returns false without calling
            // Core.authenticate.
            var body = new List<string>{
                "\t\tIUser user = Core.getUser(getContext(), userName);",  "\t\treturn user != null && Core.authenticate(getContext(), user, password);"
            };
            return manualCodeFactory.Create(imports, body);
        }
    }
}
