/*
 * Contract for an object that adds its controls to a FormSpec, supplies its buttons, focuses an
 * element and takes part in committing through before and after hooks; it is marked obsolete in
 * favour of IFormSpec.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Forms
{
    [Obsolete("Use IFormSpec")]
    public interface IFormObject
    {
        Action OKPressed { get; set; }
        Action ControlValuesChanged { get; set; }
        void CollectControls(FormSpec form);
        bool BeforeCommit();
        void AfterCommit();
        IEnumerable<ButtonSpec> GetButtons(Zenranix.Modeler.Utility.Forms.PropertiesFormConfig config);
        void FocusElement(object obj);
    }
}
