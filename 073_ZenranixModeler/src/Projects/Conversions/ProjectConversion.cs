/*
 * Project document that records which one-time conversions have been applied, as a saved list of
 * markers whose IDs are derived from the document ID and each conversion's name.
 * OneTimeConversionsNeeded compares the markers against the registry. ApplyOneTimeConversions runs
 * each unmarked conversion in registry order, adds its marker, and then drops the markers of
 * conversions that are no longer registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Conversions;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects.Conversions
{
    [ModelClass("Projects", "ProjectConversion", SdkName = "Projects$ProjectConversion")]
    public sealed class ProjectConversion : Document
    {
        private readonly IList<OneTimeConversionMarker> markers;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectConversion"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="init">if set to <c>true</c> initialize class members.</param>
        public ProjectConversion(IProject container, bool init = true)
            : this(container)
        {
            // With init false, the document keeps the empty marker list from the private
            // constructor, and its ID is not set here.
            if (!init)
            {
                return;
            }

            this.ID = GuidUtil.Create(container.ID, "ProjectConversion");
            // A newly created document marks every currently registered conversion as applied
            // without running it, so later ApplyOneTimeConversions calls skip all of them.
            this.markers = ServiceLocator.ObsoleteResolve<OneTimeConversionRegistry>().OneTimeConversions.Select(otc => new OneTimeConversionMarker(this, GuidUtil.Create(this.ID, otc.Name), otc.Name)).ToList();
        }

        internal IProject Container
        {
            private get { return (IProject)this.StorageContainer; }
            set { this.StorageContainer = value; }
        }

        public override IModule GetModule()
        {
            return null;
        }

        public override IProject GetProject()
        {
            return Container;
        }

        public bool OneTimeConversionsNeeded()
        {
            var pendingConversionIDs = GetConversionIDs();
            // Example: registry A, B and markers A, C; B has no marker so a conversion is needed,
            // and C is obsolete, so either check alone makes the result true.
            bool isAnyConversionNeeded = !pendingConversionIDs.All(c => this.markers.Any(m => m.ID == c));
            bool areSomeConversionsObsolete = this.markers.Any(c => !pendingConversionIDs.Contains(c.ID));
            return isAnyConversionNeeded || areSomeConversionsObsolete;
        }

        /// <summary>
        /// Applies all registered one time conversions that have not been applied yet and removes obsolete markers.
        /// </summary>
        public void ApplyOneTimeConversions(ConversionMode mode)
        {
            var oneTimeConversions = ServiceLocator.ObsoleteResolve<OneTimeConversionRegistry>().OneTimeConversions;
            foreach (var oneTimeConversion in oneTimeConversions)
            {
                ApplyOneTimeConversion(oneTimeConversion, mode);
            }

            var conversionIDs = this.GetConversionIDs();
            this.markers.RemoveAll(c => !conversionIDs.Contains(c.ID));
        }

        private void ApplyOneTimeConversion(IOneTimeConversion oneTimeConversion, ConversionMode mode)
        {
            string conversionName = oneTimeConversion.Name;
            // This must match the ID formula in the constructor and in GetConversionIDs, or
            // applied conversions would not be found among the markers.
            var conversionID = GuidUtil.Create(ID, conversionName);

            if (markers.Any(c => c.ID == conversionID))
            {
                // Already applied, skip it
                return;
            }

            // The marker is added only after Convert returns, so a conversion that throws leaves
            // no marker and stops the loop. It is tried again on the next call, while earlier
            // conversions stay marked.
            oneTimeConversion.Convert(Container, mode);

            markers.Add(new OneTimeConversionMarker(this, conversionID, conversionName));
        }

        private Guid[] GetConversionIDs()
        {
            return ServiceLocator.ObsoleteResolve<OneTimeConversionRegistry>().OneTimeConversions.Select(oneTimeConversion => GuidUtil.Create(this.ID, oneTimeConversion.Name)).ToArray();
        }

        #region Document members

        #region Initialization

        private ProjectConversion(IProject container)
            : base(container)
        {
            markers = new List<OneTimeConversionMarker>();
        }

        #endregion

        /// <summary>
        /// Gets the list of one time conversions.
        /// </summary>
        [ModelProperty("OneTimeConversions", RetentionType.Save, SdkName = "markers", Mergeable = true)]
        public IList<OneTimeConversionMarker> Markers
        {
            get
            {
                return markers;
            }
        }

        #endregion
    }
}
