/*
 * Plain data shapes for catalog results: CatalogData holds a list of Entity records, each pointing
 * to a PublishedBy block with its Publisher and environments. Publisher and PublishedBy both
 * define equality and hashing on the publisher's name and version text only.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
	public class Entity
	{
		public string Summary { get; set; }
		public string DataType { get; set; }
		public string ContractType { get; set; }
		public string Description { get; set; }
		public List<Link> Links { get; set; }
		public string Name { get; set; } = string.Empty;
		public string VersionText { get; set; }
		public bool IsPartOfServiceFeed { get; set; }
		public PublishedBy PublishedBy { get; set; }
	}

	public class PublishedBy
	{
		public string PublisherType { get; set; }
		public Publisher Publisher { get; set; }
		public List<Environment> PublishedInEnvironments { get; set; }

		public override bool Equals(object obj)
		{
			if (obj is PublishedBy other)
			{
				// Two instances whose Publisher is null compare equal, because both sides yield
				// null; PublisherType and PublishedInEnvironments are ignored.
				return other.Publisher?.Name == this.Publisher?.Name && other.Publisher?.VersionText == this.Publisher?.VersionText;
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Hashes only the Publisher, whose hash covers Name and VersionText, the same fields
			// Equals compares; a null Publisher contributes 0.
			return HashUtil.Combine(
				Publisher?.GetHashCode() ?? 0
			);
		}

	}

	public class Publisher
	{
		public string Name { get; set; }
		public string VersionText { get; set; }
		public string Summary { get; set; }
		public string Description { get; set; }

		public override int GetHashCode()
		{
			// Anonymous types hash and compare by member values, so this agrees with the private
			// Equals below.
			return new { this.Name, this.VersionText }.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return obj is Publisher other && this.Equals(other);
		}

		private bool Equals(Publisher publisher)
		{
			return new { this.Name, this.VersionText }.Equals(new { publisher.Name, publisher.VersionText });
		}
	}

	public class CatalogData
	{
		/// <summary>
		/// Builds a new instance on each access, so callers adding to Results never share one list.
		/// </summary>
		public static CatalogData Empty => new CatalogData();
		public List<Entity> Results { get; set; } = new List<Entity>();
	}
}
