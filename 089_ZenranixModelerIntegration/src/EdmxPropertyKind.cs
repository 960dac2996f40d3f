/*
 * Declares a three-value enum of kinds.
 */
using Zenranix.Modeler.Core;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Csdl;
using Microsoft.Data.Edm.Validation;

namespace Zenranix.Modeler.Integration
{
    public enum EdmxPropertyKind
    {
        /// <summary>
        /// Value zero, so default and uninitialized values read as Structural, not None.
        /// </summary>
        Structural,
        Navigation,
        None,
    }
}
