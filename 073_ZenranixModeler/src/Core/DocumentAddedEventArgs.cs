/*
 * Immutable event data for an added document: the document, whether a user added it, and an
 * optional analytics source for its creation.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core {
    public class DocumentAddedEventArgs : EventArgs {
        public DocumentAddedEventArgs(IDocumentBase document, bool addedByUser, Option<DocumentCreatedAnalyticsEvent.Source> source) {
            Document = document;
            AddedByUser = addedByUser;
            Source = source;
        }

        public IDocumentBase Document { get; }

        public bool AddedByUser { get; }
        
        public Option<DocumentCreatedAnalyticsEvent.Source> Source { get; }
    }
}
