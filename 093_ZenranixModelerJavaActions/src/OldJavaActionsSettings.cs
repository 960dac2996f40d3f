/*
 * An obsolete project settings part registered as model class "JavaActionsSettings" under
 * "Settings". It adds no members and only passes its settings container to ProjectSettingsPart.
 */
using System;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework.Dialogs;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.JavaActions
{
    [Obsolete]
    [ModelClass("Settings", "JavaActionsSettings")]
    public class OldJavaActionsSettings : ProjectSettingsPart, IOldJavaActionsSettings
	{
        public OldJavaActionsSettings(IProjectSettings container) : base(container)
        {
        }
    }
}
