/*
 * Turns a Revision into a number: a numbered revision yields its own number, and the root revision
 * yields 0.
 */
using System;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl
{
    public static class RevisionExtensions
    {
        [Obsolete("Does not fit with Git")]
        public static long AsNum(this Revision revision)
        {
            switch (revision)
            {
                case Revision.NumRevision rev:
                    return rev.Revision;
                case Revision.RootRevision _:
                    return 0;
                // Any other Revision subtype has no number here, so the call throws
                // NotSupportedException.
                default:
                    throw new NotSupportedException($"Unsupported {nameof(Revision)} type");
            }
        }
    }
}
