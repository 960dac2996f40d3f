/*
 * Describes one named document search, with the columns it shows and a per-document match test.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
#nullable enable

namespace Zenranix.Modeler.Common
{
    public interface IFindDocumentsEntry
    {
        LocalizableString Name { get; }

        IEnumerable<FindDocumentColumn> Columns { get; }

        bool Match(IDocument document);
    }
}
