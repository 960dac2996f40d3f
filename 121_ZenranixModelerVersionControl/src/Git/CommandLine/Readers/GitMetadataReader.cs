/*
 * Splits git output into blocks separated by blank lines and returns each block as one string. For
 * example, the lines "a", "b", "", "c" give two items: "a" and "b" together, and "c" alone.
 */
using System.Collections.Generic;
using System.Text;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitMetadataReader : GitResponseReader<IList<string>>
    {
        protected override IList<string> GetResult(int exitCode)
        {
            var items = new List<string>();
            var item = new StringBuilder();

            foreach (var metaLine in GetResponseLines())
            {
                // Lines from GetResponseLines end in "\n", so an empty line arrives as "\n", which
                // counts as whitespace; repeated blank lines add no empty items.
                if (string.IsNullOrWhiteSpace(metaLine))
                {
                    if (item.Length != 0)
                    {
                        items.Add(item.ToString());
                        item = new StringBuilder();
                    }
                }
                else
                {
                    item.AppendLine(metaLine);
                }
            }

            if (item.Length != 0)
            {
                items.Add(item.ToString());
            }

            return items;
        }
    }
}
