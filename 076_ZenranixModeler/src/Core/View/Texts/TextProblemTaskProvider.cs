/*
 * Supplies a user task for texts flagged as having duplicate translations. For such a problem it
 * finds the source Text and registers an action. That action opens a dialog listing the text's
 * translations by language code and translation text, so the user can remove duplicates manually.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Texts
{
    [Service]
    class TextProblemTaskProvider : ProblemTaskProviderBase
    {
        private readonly IDialogManager dialogManager;

        public TextProblemTaskProvider(IDialogManager dialogManager)
        {
            this.dialogManager = dialogManager;
        }

        protected override IEnumerable<(ProblemDescription description, Action<IProblemInfo, ITaskRegistry> register)> CreateTaskHandlers()
        {
            // An empty string is passed when building the problem description this handler is tied
            // to.
            yield return (ProblemDescriptions.CE3945__ELEMENT_HAS_DUPLICATE_TRANSLATIONS(""),
                (problem, registry) =>
                {
                    // The text is resolved once, when the task is registered, and the action then
                    // captures it.
                    var text = GetSourceObject<Text>(problem);
                    registry.RegisterAction("Manually remove duplicate translations.", () =>
                        DeleteDuplicatesForm<Translation>.ShowDeleteDuplicatesDialog(dialogManager, text.UnsafeItems, "Language code", t => t.LanguageCode, "Translation text", t => t.Text)
                    );
                });
        }
    }
}
