/*
 * Registered as a service, this provider maps the Variable type to the parameter icon in both the
 * Eto image set and the legacy System.Drawing image set. It adds no other types, and each
 * dictionary holds exactly one entry.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    internal class MicroflowTypeIconProvider : TypeIconProvider
    {
        protected override Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<Type, Eto.Drawing.Image>
        {
            { typeof (Variable), EtoIcons.Parameter }
        };

        protected override Dictionary<Type, System.Drawing.Image> LegacyIconMapping { get; } = new Dictionary<Type, System.Drawing.Image>
        {
            { typeof (Variable), Icons.Parameter }
        };
    }
}
