/*
 * Focusable control contract that adds a validation callback, a localizable name and a settable
 * Editable flag.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    internal interface IEditableControl : IFocusableControl
    {
        Func<Validation> Validation { get; }

        LocalizableString Name { get; }

        bool Editable { get; set; }
    }
}
