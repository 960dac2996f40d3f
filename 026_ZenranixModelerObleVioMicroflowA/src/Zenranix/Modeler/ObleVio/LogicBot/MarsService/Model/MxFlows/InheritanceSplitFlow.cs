/*
 * Split flow for object splits that reports whether a case targets a specialization or a
 * generalization, instead of naming the entity.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.PropertyTypes;

namespace Zenranix.Modeler.ObleVio.LogicBot.MarsService.Model.MxFlows
{
    internal class InheritanceSplitFlow : SplitFlow
    {
        private const string GENERALIZATION = "Generalization";
        private const string SPECIALIZATION = "Specialization";
        
        public InheritanceSplitFlow(SequenceFlow sequenceFlow)
            : base(sequenceFlow, FlowType.InheritanceSplitFlow)
        { }

        protected override object CaseValue(SequenceFlow sequenceFlow)
        {
            if (!(sequenceFlow.Origin is ISplit split) || !(sequenceFlow.CaseValue is InheritanceCase inheritanceCase))
                return EMPTY_VALUE;//Object split should always have inheritance case, but assist could be analyzing invalid model as well

            // Resolves the split's entity, walks it and its specializations, and takes the first
            // whose identifier equals the case value; no match gives Empty.
            var entity = split.ConditionType.EntityId.Resolve(sequenceFlow.Origin)
                .SortedSpecializationsIncludingSelf()
                .FirstOrDefault(en => en.Identifier == inheritanceCase.Value);

            return entity != null ? GetStringRepresentation(entity) : EMPTY_VALUE;
        }

        /// <summary>
        /// An entity with a generalization is labelled Specialization and one without is labelled
        /// Generalization, so a case for a root entity reads Generalization.
        /// </summary>
        private static string GetStringRepresentation(IEntity entity) => entity.HasGeneralization ? SPECIALIZATION : GENERALIZATION;
    }
}
