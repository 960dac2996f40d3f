/*
 * Holds the summary of one App Store app: id, name, description, logo, pricing, support type,
 * kind, download and review counts, rating, publisher, source file name and privacy flag. It also
 * holds lists of subcategories and tags. Both public constructors chain to a private one that
 * creates the two lists, so neither list is ever null. The short constructor sets only identity,
 * logo and type. The long one takes the full set of values, as AppOverviewDataSource does when
 * converting service results. Tags and subcategories are added after construction through the
 * internal add methods.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Zenranix.Modeler.WindowsShell
{
    public class MxAppOverview
    {
        private readonly List<MxSubcategory> subcategories;
        private readonly List<MxTag> tags;

        private MxAppOverview()
        {
            subcategories = new List<MxSubcategory>();
            tags = new List<MxTag>();
        }

        /// <summary>
        /// Sets only these six values. Pricing, counts, rating, publisher and privacy keep their
        /// defaults: zero, false or null, and the zero value of each enum.
        /// </summary>
        public MxAppOverview(string appId, string logoUrl, string name, string description, BitmapSource logo, AppType apptype)
            : this()
        {
            AppId = appId;
            LogoUrl = logoUrl;
            Name = name;
            Description = description;
            Logo = logo;
            Type = apptype;
        }

        /// <summary>
        /// Leaves Logo null and keeps only LogoUrl.
        /// </summary>
        public MxAppOverview(string appId, string logoUrl, string name, string description, string website, PricingType pricing, string supportType, AppType type, long numberOfDownloads, long numberOfReviews, int rating, PublisherType publisherType, long publisherNumber, string publisherName, string sourceFileName, bool isPrivate)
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
            SupportType = supportType;
            Rating = rating;
            IsPrivate = isPrivate;
        }

        public string AppId { get; protected set; }

        public BitmapSource Logo { get; protected set; }

        public string LogoUrl { get; protected set; }

        public string Name { get; protected set; }

        public string Description { get; protected set; }

        public PricingType Pricing { get; private set; }

        public string Website { get; private set; }

        public string SupportType { get; private set; }

        public AppType Type { get; private set; }

        public long NumberOfDownloads { get; private set; }

        public long NumberOfReviews { get; private set; }

        /// <summary>
        /// Stored as long, although it arrives as an int.
        /// </summary>
        public long Rating { get; private set; }

        public PublisherType PublisherType { get; private set; }

        public long PublisherNumber { get; private set; }

        public string PublisherName { get; private set; }

        public string SourceFileName { get; private set; }

        public bool IsPrivate { get; private set; }

        /// <summary>
        /// Returns the live list, so additions through AddSubcategory show up here.
        /// </summary>
        public List<MxSubcategory> Subcategories
        {
            get
            {
                return subcategories;
            }
        }

        public List<MxTag> Tags
        {
            get
            {
                return tags;
            }
        }

        /// <summary>
        /// Appends without checking for an existing number, so a subcategory given twice appears
        /// twice.
        /// </summary>
        internal void AddSubcategory(long number, string name)
        {
            subcategories.Add(new MxSubcategory(number, name));
        }

        /// <summary>
        /// Likewise appends without a duplicate check.
        /// </summary>
        internal void AddTag(long number, string caption)
        {
            tags.Add(new MxTag(number, caption));
        }
    }
}
