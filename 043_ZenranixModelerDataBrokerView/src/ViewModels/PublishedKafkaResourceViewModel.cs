/*
 * Edits one published Kafka resource. Scalar properties write straight through to the resource,
 * while attribute choices are staged in a list of row view models and applied only by
 * UpdateExposedAttributes. The constructor fills the list with the existing published attributes,
 * then the entity's remaining attributes, sorted by attribute name. Each row's PropertyChanged is
 * re-raised as a change of Attributes, so a bound view refreshes on any row edit. Changing the
 * entity clears the resource's published attributes at once and rebuilds the rows. Dispose unhooks
 * the row handlers and drops the resource reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker.View.ViewModels
{
    public class PublishedKafkaResourceViewModel : ViewModel, IDisposable
    {
        private readonly IDialogs dialogs;
        /// <summary>
        /// Not readonly because Dispose sets it to null.
        /// </summary>
        private PublishedKafkaResource publishedKafkaResource;

        public PublishedKafkaResourceViewModel(IDialogs dialogs, PublishedKafkaResource resource) {
            this.dialogs = dialogs;
            publishedKafkaResource = resource;
            AddAttributesToViewModel();
        }

        /// <summary>
        /// Returns null when the resource has no entity. Published attributes whose domain
        /// attribute is gone are filtered out before Except, so only attributes that are not yet
        /// published remain.
        /// </summary>
        private IEnumerable<IAttr> UnexposedAttributesFromDomainEntity() {
            return publishedKafkaResource.Entity?.Attributes.Except(
              publishedKafkaResource.Attributes.Select(a => a.Attribute).Where(a => a != null)
            );
        }

        private void AddAttributesToViewModel() {
            // First add the current exposed attributes
            foreach (var attribute in publishedKafkaResource.Attributes) {
                var attributeViewModel = new PublishedKafkaResourceAttributeViewModel(dialogs, attribute);
                attributeViewModel.PropertyChanged += HandleAttributeViewModelPropertyChanged;
                _attributes.Add(attributeViewModel);
            }

            // Without an entity, only the existing published rows are shown, and they are left
            // unsorted.
            if (publishedKafkaResource.Entity == null) {
                return;
            }

            // Then append all attributes from the domain model that are not exposed
            AddUnexposedDomainEntityAttributes();

            // Sorting by attribute name interleaves exposed and unexposed rows alphabetically
            // instead of grouping them.
            _attributes.Sort(AttributeComparer);
        }

        private void HandleAttributeViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            OnPropertyChanged(nameof(Attributes));
        }

        private void AddUnexposedDomainEntityAttributes() {
            // The null-coalescing guard covers the null returned when the resource has no entity.
            foreach (var attribute in UnexposedAttributesFromDomainEntity() ?? Enumerable.Empty<IAttr>()) {
                var attributeViewModel = new PublishedKafkaResourceAttributeViewModel(dialogs, attribute);
                attributeViewModel.PropertyChanged += HandleAttributeViewModelPropertyChanged;
                _attributes.Add(attributeViewModel);
            }
        }

        /// <summary>
        /// A new comparer is created on each access. It compares only AttributeId.Name using the
        /// invariant culture.
        /// </summary>
        private static IComparer<PublishedKafkaResourceAttributeViewModel> AttributeComparer => Comparer<PublishedKafkaResourceAttributeViewModel>.Create((a1, a2) => string.Compare(a1.AttributeId.Name, a2.AttributeId.Name, StringComparison.InvariantCulture));

        public IReadOnlyList<PublishedKafkaResourceAttributeViewModel> Attributes => _attributes;
        public PublishedKafkaService Service => publishedKafkaResource.Container;

        public EntityIdentifier EntityId
        {
            get => publishedKafkaResource.EntityId;
            set => ChangeEntity(value);
        }

        /// <summary>
        /// The resource's published attributes are cleared before the rows are rebuilt, so every
        /// attribute of the new entity appears as an unexposed row. The old attribute metadata is
        /// discarded on the resource itself, not just staged.
        /// </summary>
        private void ChangeEntity(EntityIdentifier entityId) {
            publishedKafkaResource.EntityId = entityId;
            publishedKafkaResource.Attributes.Clear();
            _attributes.Clear();
            AddUnexposedDomainEntityAttributes();
            _attributes.Sort(AttributeComparer);

            OnPropertyChanged(nameof(EntityId));
            OnPropertyChanged(nameof(Attributes));
        }

        public string ExposedName
        {
            get => publishedKafkaResource.ExposedName;
            set
            {
                // Unchanged values return early, so no PropertyChanged is raised for a no-op
                // assignment. The same pattern is used in Summary and Description.
                if (publishedKafkaResource.ExposedName == value)
                {
                    return;
                }
                publishedKafkaResource.ExposedName = value;
                OnPropertyChanged(nameof(ExposedName));
            }
        }

        public string TopicName => publishedKafkaResource.TopicName;

        public string Summary
        {
            get => publishedKafkaResource.Summary;
            set
            {
                if (publishedKafkaResource.Summary == value)
                {
                    return;
                }
                publishedKafkaResource.Summary = value;
                OnPropertyChanged(nameof(Summary));
            }
        }

        public string Description
        {
            get => publishedKafkaResource.Description;
            set
            {
                if (publishedKafkaResource.Description == value)
                {
                    return;
                }
                publishedKafkaResource.Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// True when any row refers to a domain attribute that no longer exists.
        /// </summary>
        public bool ContainsDeletedAttributes => Attributes.Any(a => !a.ExistsInDomainModel);

        private readonly List<PublishedKafkaResourceAttributeViewModel> _attributes = new List<PublishedKafkaResourceAttributeViewModel>();

        public IModule GetModule() => publishedKafkaResource.GetModule();

        /// <summary>
        /// ToList fixes the result before the loop that removes these items from the resource's
        /// Attributes.
        /// </summary>
        private IEnumerable<PublishedKafkaResourceAttribute> ResourceAttributesToRemove() => _attributes.Where(vm => vm.Expose == false && vm.PublishedResourceAttribute != null).Select(vm => vm.PublishedResourceAttribute).ToList();

        private IEnumerable<PublishedKafkaResourceAttributeViewModel> ResourceAttributesToAdd() => _attributes.Where(a => a.Expose && a.PublishedResourceAttribute == null).ToList();

        /// <summary>
        /// Applies the staged rows in three passes. Exposed rows without a published attribute are
        /// added, exposed rows with one have their metadata copied back, and unexposed rows with
        /// one are removed. Example: new row A exposed is added, existing row B exposed is updated,
        /// existing row C unexposed is removed.
        /// </summary>
        public void UpdateExposedAttributes() {
            foreach (var attributeViewModel in ResourceAttributesToAdd())
            {
                publishedKafkaResource.Attributes.Add(new PublishedKafkaResourceAttribute(publishedKafkaResource)
                {
                    AttributeId = attributeViewModel.AttributeId,
                    Summary = attributeViewModel.Summary,
                    Description = attributeViewModel.Description,
                    ExposedName = attributeViewModel.ExposedName
                });
            }

            // Metadata is copied unconditionally for every exposed, already-published row, whether
            // or not it was edited.
            foreach (var attributeViewModel in _attributes.Where(vm => vm.Expose && vm.PublishedResourceAttribute != null))
            {
                var resourceAttribute = attributeViewModel.PublishedResourceAttribute;
                resourceAttribute.Summary = attributeViewModel.Summary;
                resourceAttribute.Description = attributeViewModel.Description;
                resourceAttribute.ExposedName = attributeViewModel.ExposedName;
            }

            foreach (var resourceAttribute in ResourceAttributesToRemove())
            {
                publishedKafkaResource.Attributes.Remove(resourceAttribute);
            }
        }

        /// <summary>
        /// A null return means the exposed name passed. Otherwise the blocking error uses the
        /// problem description's message.
        /// </summary>
        private Validation ValidateExposedNameLength() {
            if (!publishedKafkaResource.HasValidExposedName) {
                return Validation.BlockingError(ProblemDescriptions.CE7158__PUBLISHED_KAFKA_RESOURCE_EXPOSED_NAME_TOO_LONG.Message);
            }

            return null;
        }

        /// <summary>
        /// Checks run in order and the first failure wins: a missing entity, then an entity that is
        /// not persistable, then the exposed name. The result is null when all checks pass.
        /// </summary>
        public Validation Validate() {
            if (publishedKafkaResource.Entity == null) {
                return Validation.FromString(ValidationType.BlockingError, "Please select a valid entity");
            }
            if (publishedKafkaResource.Entity.Persistable == false)
            {
                return Validation.FromString(ValidationType.BlockingError, "Please select a persistable entity");
            }

            return ValidateExposedNameLength();
        }

        public string GetHelpPageName() => publishedKafkaResource.GetHelpPageName();

        /// <summary>
        /// After Dispose, members that read the resource will fail, so the instance must not be
        /// used again.
        /// </summary>
        public void Dispose()
        {
            publishedKafkaResource = null;
            foreach (var attribute in _attributes) {
                attribute.PropertyChanged -= HandleAttributeViewModelPropertyChanged;
            }
            _attributes.Clear();
        }
    }
}
