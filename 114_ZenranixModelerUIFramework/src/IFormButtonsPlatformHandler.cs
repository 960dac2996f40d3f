/*
 * Lets each platform order button specs and place them into a table spec.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
    internal interface IFormButtonsPlatformHandler
    {
        void OrderButtons(IList<ButtonSpec> buttonSpecs);

        void AddButtons(TableSpec tableSpec, IList<ButtonSpec> buttonSpecs);
    }
}
