/*
 * Builds a read-only viewer with one named text entry per file in a WSDL description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Integration.View
{
    public class ShowWsdl
    {
        public static ReadonlyMultipleStringsEditor ContentsDialog(IWsdlDescription description)
        {
            var fileInfo = new List<(string Filename, string Contents)>();
            var i = 1;
            foreach (var entry in description.WsdlEntries)
            {
                // An absolute location yields the last file name of its path; any other location
                // gets a numbered name. The counter advances only on that branch, so entries
                // [absolute, relative, relative] become the file name, "WSDL File 1" and "WSDL
                // File 2".
                var filename = Uri.IsWellFormedUriString(entry.Location, UriKind.Absolute) ?
                    Path.GetFileName(new Uri(entry.Location).LocalPath) :
                    $"WSDL File {i++}";
                fileInfo.Add((filename, entry.Contents));
            }

            return new ReadonlyMultipleStringsEditor("WSDL Contents", fileInfo);
        }
    }
}
