/*
 * Plain settable models for the version metadata the store returns: PackageVersionInfo groups one
 * Version, a list of categories and the owning App. Nothing is initialised, so Categorys, App and
 * Version stay null unless set.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class App
    {
        public App()
        {
        }

        public int AppNumber { get; set; }
    }

    public class Category
    {
        public Category()
        {
        }

        public string CategoryName { get; set; }
    }

    public class PackageVersionInfo
    {
        public PackageVersionInfo()
        {
        }
        /// <summary>
        /// Resolves to the Version class below and not to System.Version, because types in the
        /// enclosing namespace take precedence over the using System import.
        /// </summary>
        public Version Version { get; set; }
        public List<Category> Categorys { get; set; }
        public App App { get; set; }
    }

    public class Version
    {
        public Version()
        {
        }

        public string VersionUUID { get; set; }
        public string VersionNum { get; set; }
        public string LogoUrl { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime PublishDate { get; set; }
        public string PublisherType { get; set; }
        public bool IsPrivate { get; set; }
    }
}
