/*
 * A numbered subcategory with a name and the template summaries that belong to it. Two
 * subcategories count as equal when their numbers match, so sets and dictionary keys treat them by
 * number alone.
 */
using System.Collections.Generic;
using Zenranix.Modeler.AppStoreConnector.DataSources;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public class MxSubcategory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Zenranix.Modeler.AppStoreConnector.Proxies.MxSubcategory" /> class.
        /// </summary>
        public MxSubcategory(long number, string name, IEnumerable<AppTemplateOverviewDataSource> appTemplateOverviewDataSources)
        {
            Number = number;
            Name = name;
            AppTemplateOverviewDataSources = appTemplateOverviewDataSources;
        }

        /// <summary>
        /// Uses an empty sequence, so AppTemplateOverviewDataSources is not null when no templates
        /// are given.
        /// </summary>
        public MxSubcategory(long number, string name)
            : this(number, name, Enumerable.Empty<AppTemplateOverviewDataSource>())
        {
        }

        public long Number { get; private set; }

        public string Name { get; private set; }

        public IEnumerable<AppTemplateOverviewDataSource> AppTemplateOverviewDataSources { get; }

        /// <summary>
        /// Compares Number only: two subcategories numbered 3 are equal even with different names
        /// or templates.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is MxSubcategory subCategory))
            {
                return false;
            }

            return subCategory.Number == Number;
        }

        /// <summary>
        /// Hashes Number alone, which keeps equal subcategories in the same hash bucket as Equals
        /// requires.
        /// </summary>
        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }
    }
}
