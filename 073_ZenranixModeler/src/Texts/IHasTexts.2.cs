/*
 * Implemented by objects that hand their texts to a TextOccurrences passed in by the caller.
 * Because the collector comes from outside, one occurrences object can gather texts from many
 * objects in turn instead of each object returning its own list.
 */
using Zenranix.Modeler.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Derivations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Settings;
using Zenranix.Common;
using Zenranix.Modeler.Pages;
using Zenranix.Modeler.Regions;
using Zenranix.Modeler.Utility;
using WidgetCustomization;
using WidgetInternationalization;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Shared;
using System.Security.Principal;

namespace Zenranix.Modeler.Texts
{
    public interface IHasTexts
    {
        void CollectTexts(TextOccurrences occurrences);
    }
}
