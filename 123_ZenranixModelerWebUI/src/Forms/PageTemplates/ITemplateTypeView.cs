/*
 * Declares a view of a page template type: availability, a weight, the .NET type, captions for
 * when it shows, and a factory for the template type.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using System;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    [RegisterAll]
    public interface ITemplateTypeView {
        bool IsAvailable { get; }
        int Weight { get; }
        Type Type { get; }
        LocalizableString ShowWhenCaption { get; }
        /// <summary>
        /// May be null, unlike the caption above.
        /// </summary>
        [CanBeNull]
        LocalizableString ShowWhenRequirements { get; }
        TemplateType CreateType(PageTemplate container);
    }
}
