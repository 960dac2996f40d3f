/*
 * Maps each core microflow action type to its toolbar icon in two parallel tables, which the
 * MultiScaleIconProvider base class reads through these overridden properties. IconMapping holds
 * ready-made Eto images. LegacyIconWithSizeMapping holds functions that build a System.Drawing
 * image for a requested IconSize. Both tables list the same sixteen action types, including
 * NanoflowCallAction, so an action type added to one table needs a matching entry in the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// Registered as a service so the icon lookup can find this provider.
    /// </summary>
    [Service]
    public class CoreMicroflowActionIconProvider: MultiScaleIconProvider
    {
        /// <summary>
        /// Each value is a single Eto image shared by every instance of that action type.
        /// </summary>
        protected override Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<Type, Eto.Drawing.Image>
        {
            {typeof(CastAction), EtoIcons.MFEntityCast},
            {typeof(ChangeAction), EtoIcons.MFEntitiesEdit},
            {typeof(CommitAction), EtoIcons.MFEntitiesCommit},
            {typeof(CreateChangeAction), EtoIcons.MFEntityCreate},
            {typeof(DeleteAction), EtoIcons.MFEntitiesDelete},
            {typeof(RollbackAction), EtoIcons.MFEntitiesRollback},
            {typeof(RetrieveAction), EtoIcons.MFEntitiesRetrieve},
            {typeof(AggregateAction), EtoIcons.MFAggregateList},
            {typeof(ChangeListAction), EtoIcons.MFChangeList},
            {typeof(CreateListAction), EtoIcons.MFCreateList},
            {typeof(ListOperationAction), EtoIcons.MFUnifyList},
            {typeof(MicroflowCallAction), EtoIcons.MFMicroflowCall},
            {typeof(ChangeVariableAction), EtoIcons.MFChangeVariable},
            {typeof(CreateVariableAction), EtoIcons.MFCreateVariable},
            {typeof(LogMessageAction), EtoIcons.MFLogMessage},
            {typeof(NanoflowCallAction), EtoIcons.Nanoflow}
        };

        /// <summary>
        /// Image here is System.Drawing.Image, from the System.Drawing import, not the Eto type
        /// used above. Each entry is a factory that is called with the size wanted.
        /// </summary>
        protected override Dictionary<Type, Func<IconSize, Image>> LegacyIconWithSizeMapping { get; } = new Dictionary<Type, Func<IconSize, Image>>
        {
            {typeof(CastAction), Icons.MFEntityCastWithSize},
            {typeof(ChangeAction), Icons.MFEntitiesEditWithSize},
            {typeof(CommitAction), Icons.MFEntitiesCommitWithSize},
            {typeof(CreateChangeAction), Icons.MFEntityCreateWithSize},
            {typeof(DeleteAction), Icons.MFEntitiesDeleteWithSize},
            {typeof(RollbackAction), Icons.MFEntitiesRollbackWithSize},
            {typeof(RetrieveAction), Icons.MFEntitiesRetrieveWithSize},
            {typeof(AggregateAction), Icons.MFAggregateListWithSize},
            {typeof(ChangeListAction), Icons.MFChangeListWithSize},
            {typeof(CreateListAction), Icons.MFCreateListWithSize},
            {typeof(ListOperationAction), Icons.MFUnifyListWithSize},
            {typeof(MicroflowCallAction), Icons.MFMicroflowCallWithSize},
            {typeof(ChangeVariableAction), Icons.MFChangeVariableWithSize},
            {typeof(CreateVariableAction), Icons.MFCreateVariableWithSize},
            {typeof(LogMessageAction), Icons.MFLogMessageWithSize},
            {typeof(NanoflowCallAction), Icons.NanoflowWithSize}
        };
    }
}
