/*
 * In-memory list of schema documents addressed by location, filled while schemas load and copied
 * to and from MxXmlSchema. Add overwrites an entry that has the same location instead of adding a
 * second one. Lookups scan the list and compare locations with string equality.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
	public class MxXmlSchemaMap
	{
		public const string ROOT_KEY = "";

		private readonly List<MxXmlSchemaEntry> entries;

		/// <summary>
		/// Initializes a new instance of the <see cref="MxXmlSchemaMap" /> class.
		/// </summary>
		public MxXmlSchemaMap()
		{
			entries = new List<MxXmlSchemaEntry>();
		}

		/// <summary>
		/// This returns the live list, so adding through it skips the duplicate-location check that
		/// Add performs.
		/// </summary>
		public IList<MxXmlSchemaEntry> Entries => entries;

		public void Add(string targetNamespace, string location, string contents)
		{
			MxXmlSchemaEntry entry = GetEntry(location);
			if (entry != null)
			{
				entry.TargetNamespace = targetNamespace;
				entry.Contents = contents;
				return;
			}
			// New entries are created with no container.
			MxXmlSchemaEntry item = new MxXmlSchemaEntry(null, targetNamespace, location, contents);
			entries.Add(item);
		}

		public bool ContainsLocation(string location)
		{
			return entries.Any((MxXmlSchemaEntry e) => e.Location == location);
		}

		private MxXmlSchemaEntry? GetEntry(string location)
		{
			return entries.FirstOrDefault((MxXmlSchemaEntry e) => e.Location == location);
		}

		public string GetContents(string location)
		{
			MxXmlSchemaEntry entry = GetEntry(location);
			if (entry == null)
			{
				// An unknown location yields an empty string rather than null.
				return string.Empty;
			}
			return entry.Contents;
		}
	}
}
