/*
 * Reads metadata content from a URI together with the references it lists. The overload that takes
 * a credentials prompt wraps its result in Option, so it may yield no value.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public interface IMetadataReferenceReader
    {
        (string content, IList<MetadataReference> references) Read(Uri uri);

        Option<(string content, IList<MetadataReference> references)> Read(Uri uri, IAskForCredentials askForCredentials);
    }
}
