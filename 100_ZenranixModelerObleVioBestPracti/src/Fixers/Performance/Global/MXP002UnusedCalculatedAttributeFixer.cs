/*
 * Fixer for MXP002 that deletes a calculated attribute flagged as unused. CanFix accepts a
 * location only if it is a document location whose object is an Attr. Fix looks for that location
 * among the recommendation's filtered locations and deletes the attribute from its owning entity.
 * It then reports the recommendation's code, a message naming the attribute, and no follow-up
 * option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using System.Linq;

#nullable enable
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Global {
    internal class MXP002UnusedCalculatedAttributeFixer : FixerBase, IBestPracticeBotFixer {
        protected override bool CanFix(ILocation location) {
            return GetAttributeFromLocation(location).HasValue;
        }
        
        private Option<Attr> GetAttributeFromLocation(ILocation location) {
            return location is DocumentLocation { Object: Attr attr } ? Option.Some(attr) : Option.None;
        }

        public IBestPracticeBotFixResult Fix(BestPracticeBotRecommendation recommendation) {
            var attribute = GetAttributeFromRecommendation(recommendation);
            attribute.Container.DeleteAttribute(attribute);
            return new BestPracticeBotFixResult(recommendation.Code, $"Deleted the unused calculated attribute '{attribute.FullName}'", Option.None);
        }
        
        private Attr GetAttributeFromRecommendation(BestPracticeBotRecommendation recommendation) {
            // Single throws unless exactly one filtered location holds an attribute, so a
            // recommendation that points at no attribute, or at several, makes Fix fail before
            // anything is deleted.
            var attributeLocation = recommendation.FilteredLocations.Single(l => GetAttributeFromLocation(l).HasValue);
            var attribute = GetAttributeFromLocation(attributeLocation).Value;
            return attribute;
        }

        public Option<bool> UserFixChoice { get; set; }
        public string Description => "Maia: Delete unused calculated attribute";
        public string ShortDescription => "Fix";
        public Option<string> UserOptionMessage => Option.None;
    }
}
