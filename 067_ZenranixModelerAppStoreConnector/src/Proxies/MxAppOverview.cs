/*
 * Describes one app listing. Identity, pricing, type, download and review counts, rating,
 * publisher and privacy are fixed at construction. Subcategories, tags and metadata are appended
 * afterward through the internal Add methods. The protected constructor creates the three lists,
 * and the public one chains to it, so they are never null.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
	public class MxAppOverview
	{
		protected MxAppOverview()
		{
			Subcategories = new List<MxSubcategory>();
			Tags = new List<MxTag>();
			Metadata = new List<KeyValuePair<string, string>>();
		}

		public MxAppOverview(string appId, string logoUrl, string name, string description, string website,
			PricingType pricing, string supportType, 
			AppType type, long numberOfDownloads, long numberOfReviews, int rating,
			PublisherType publisherType, long publisherNumber, string publisherName, string sourceFileName, bool isPrivate)
			: this()
		{
			AppId = appId;
			LogoUrl = logoUrl;
			Name = name;
			Description = description;
			Pricing = pricing;
			Type = type;
			NumberOfDownloads = numberOfDownloads;
			NumberOfReviews = numberOfReviews;
			PublisherType = publisherType;
			PublisherNumber = publisherNumber;
			PublisherName = publisherName;
			SourceFileName = sourceFileName;
			Website = website;
			// The int rating widens into the long Rating property, so 4 becomes 4L.
			Rating = rating;
			IsPrivate = isPrivate;
		}

		public string AppId { get; }

		public string LogoUrl { get; }

		public string Name { get; }

		public string Description { get; }

		public PricingType Pricing { get; }

		public string Website { get; }

		public AppType Type { get; }

		public long NumberOfDownloads { get; }

		public long NumberOfReviews { get; }

		public long Rating { get; }

		public PublisherType PublisherType { get; }

		public long PublisherNumber { get; }

		public string PublisherName { get; }

		public string SourceFileName { get; }

		public bool IsPrivate { get; }

		public List<MxSubcategory> Subcategories { get; }

		public List<MxTag> Tags { get; }

		/// <summary>
		/// A list of pairs rather than a dictionary, so repeated tag names are all kept, in
		/// insertion order.
		/// </summary>
		public List<KeyValuePair<string, string>> Metadata { get; }

		/// <summary>
		/// Appends without checking for an existing number, so repeated calls add duplicates.
		/// </summary>
		internal void AddSubcategory(long number, string name)
		{
			Subcategories.Add(new MxSubcategory(number, name));
		}

		internal void AddTag(long number, string caption)
		{
			Tags.Add(new MxTag(number, caption));
		}

		internal void AddMetadata(string tagName, string tagValue)
		{
			Metadata.Add(new KeyValuePair<string, string>(tagName, tagValue));
		}
	}
}
