/*
 * Abstracts the question dialog used by the prompter: paragraphs, optional help page and button
 * captions go in, a bool comes out.
 */
using System.Collections.Generic;
using System.Dynamic;
using Eto;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    internal interface IStaticCodeAnalysisDialogs
    {
        bool Ask(IEnumerable<string> paragraphs, Option<string> helpPage, string defaultButtonCaption,
            Option<string> cancelButtonCaption);
    }
}
