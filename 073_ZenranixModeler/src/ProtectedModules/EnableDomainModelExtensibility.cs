/*
 * Defines a hidden command-line flag that takes no value. IsTrue reports whether the flag was
 * given; on first read it resolves the option provider and caches the answer in a static for the
 * rest of the process.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    public class EnableDomainModelExtensibility : IOptionDefinition
    {
        public string Name
        {
            get { return "enable-domain-model-extensibility"; }
        }

        public string Description
        {
            get { return "Enable extending domain model in solution modules and add-ons"; }
        }

        public bool TakesValue
        {
            get { return false; }
        }

        /// <summary>
        /// Null until IsTrue is first read; after that the cached answer is returned, and later
        /// changes to the options are not seen.
        /// </summary>
        private static bool? isTrue;
        public static bool IsTrue
        {
            get
            {
                if (isTrue == null)
                    isTrue = DIContainer.ServiceLocator.ObsoleteResolve<IOptionProvider>().Options.IsOptionSpecified<EnableDomainModelExtensibility>();

                return isTrue.Value;
            }
        }

        public bool IsHidden
        {
            get
            {
                return true;
            }
        }
    }
}
