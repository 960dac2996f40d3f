/*
 * A question-type checkbox dialog that binds its "Do not ask me again" box to the given bool
 * pointer.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework;

public class DontAskAgainDialog(Pointer<bool> dontAskAgainPointer, LocalizableString question, LocalizableString details, bool isDetailsSectionCollapsible)
    : CheckboxDialog(DialogType.Question, "Do not ask me again", dontAskAgainPointer, question, details, LocalizableString.Empty, isDetailsSectionCollapsible, null);
