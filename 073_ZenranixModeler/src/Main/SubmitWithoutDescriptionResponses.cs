/*
 * Answers to submitting without a description. The Description attributes hold the text for each
 * choice.
 */
using Zenranix.Common;
using System.ComponentModel;

namespace Zenranix.Modeler.Main
{
    internal enum SubmitWithoutDescriptionResponses
    {
        [Description("Yes, please!")]
        Yes,
        [Description("No thanks, submit without description"), UsedImplicitly]
        No,
    }
}
