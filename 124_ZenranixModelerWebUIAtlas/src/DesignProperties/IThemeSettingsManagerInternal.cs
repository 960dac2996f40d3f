/*
 * Extends IThemeSettingsManager with reloading for a project that may be null, raising a
 * theme-changed notification, and lists of problems and warnings.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    public interface IThemeSettingsManagerInternal : IThemeSettingsManager
    {
        Result Reload([CanBeNull] IProject project);
        void RaiseThemeChanged();

        IList<ProblemDescription> Problems { get; }
        IList<ProblemDescription> Warnings { get; }
    }
}
