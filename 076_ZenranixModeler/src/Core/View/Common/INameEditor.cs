using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Common
{
    /// <summary>
    /// checkNameFunc only answers yes or no for a collision, whereas validateNameFunc returns a
    /// Result so it can carry its own failure. Both may be null, and implementations must skip them
    /// then.
    /// </summary>
    public interface INameEditor
    {
        /// <summary>
        /// Asks the user for a new string based on the initial passed value through a dialog
        /// </summary>
        /// <param name="formTitle">The title of the form that is used to request the name</param>
        /// <param name="initialName">The existing value in the case of a rename, an empty string is possible</param>
        /// <param name="usePasswordChar">Display entered characters with the password char, default false</param>
        /// <param name="checkNameFunc">Function used to check for name collisions, can be null</param>
        /// <param name="validateNameFunc">Function used for extra validation, can be null</param>
        /// <returns>
        /// A Result where Success with an new string
        /// </returns>
        Result<string> EditName(LocalizableString formTitle, string initialName, bool usePasswordChar = false, Func<string, bool> checkNameFunc = null, Func<string, Result> validateNameFunc= null);
    }
}
