/*
 * Finds the microflow elements that read a scope variable of a chosen data type. The factory
 * service creates one query per project. CollectControls builds a data type picker for that
 * project and copies each choice into the query's type field through the picker's change event.
 * PerformQuery walks the AppStoreAndUser modules, their microflow documents and each microflow
 * object, and adds one row per scope variable that the object reads and whose type matches. Object
 * and list types match by compatibility and other types only by equality, and until the picker
 * changes the search type stays String.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.DataTypes;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Name and Info give the caption and description of this kind of search, and CreateQuery binds
    /// a new query to the given project.
    /// </summary>
    [Service]
    public class FindVariableUsagesFactory : DefaultFindQueryFactory<FindVariableUsages>
    {
        public override string Name
        {
            get
            {
                return "usages of variables";
            }
        }

        public override string Info
        {
            get
            {
                return "Finds places in microflows where variables of a specific type are used.";
            }
        }

        public override FindVariableUsages CreateQuery(Core.IProject project)
        {
            return new FindVariableUsages(project);
        }
    }

    public class FindVariableUsages : FindQueryBase
    {
        private readonly Core.IProject project;

        public override string SearchText
        {
            get
            {
                // Built from the current type field, so it reads "String" unless the picker has
                // reported a change.
                return "usages of variables of type " + this.type;
            }
        }

        public FindVariableUsages([NotNull] Core.IProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            this.project = project;
        }

        /// <summary>
        /// Kinds offered in the type picker; kinds not listed, such as Void, cannot be searched
        /// for.
        /// </summary>
        private static readonly List<DataTypeKind> allowedKinds = new List<DataTypeKind>
                                                                   {
                                                                       DataTypeKind.Boolean, 
                                                                       DataTypeKind.DateTime, 
                                                                       DataTypeKind.Decimal, 
                                                                       DataTypeKind.Enumeration, 
                                                                       DataTypeKind.Float, 
                                                                       DataTypeKind.Integer, 
                                                                       DataTypeKind.List, 
                                                                       DataTypeKind.Object, 
                                                                       DataTypeKind.String
                                                                   };

        /// <summary>
        /// Initial search type, matching the initial value handed to the picker in CollectControls.
        /// </summary>
        private DataType type = DataType.String;

        private static List<DataTypeKind> GetAllowedKinds()
        {
            return FindVariableUsages.allowedKinds;
        }

        public override void CollectControls(IGroup form)
        {
            // The picker is rebuilt only when the project differs by reference from the one it was
            // built for; project is readonly, so this happens on the first call and later calls
            // reuse the same picker.
            if (!ReferenceEquals(this.project, this.projectForWhichWeCreatedTheFormPart))
            {
                this.dataTypeFormPart = new DataTypeFormPart(this.project, DataType.String, GetAllowedKinds());
                this.projectForWhichWeCreatedTheFormPart = this.project;
                // Without this handler the search would never leave its initial String type.
                this.dataTypeFormPart.DataTypeChanged += () =>
                    {
                        this.type = this.dataTypeFormPart.GetDataType();
                    };
            }

            this.dataTypeFormPart.CollectControls(form);
        }

        /// <summary>
        /// Cached picker and the project it was created for, compared in CollectControls.
        /// </summary>
        private DataTypeFormPart dataTypeFormPart;
        private Core.IProject projectForWhichWeCreatedTheFormPart;

        public override FindResultSet PerformQuery()
        {
            // Result columns: the element's description and the matched variable's name.
            var results = new FindResultSet("Element", "Variable name");
            foreach (var module in project.GetModules(ModuleCategory.AppStoreAndUser))
            {
                foreach (var microflow in module.GetDocuments<MicroflowBase>(false))
                {
                    foreach (var element in microflow.GetAll<MicroflowObject>())
                    {
                        // Only elements implementing IUseVariableBase can read variables, so the
                        // rest are skipped.
                        var varUser = element as IUseVariableBase;
                        if (varUser == null)
                        {
                            continue;
                        }

                        IEnumerable<string> usedVars = varUser.GetUsedVariables();
                        // Each matching scope variable becomes its own row, so an element reading
                        // two Integer variables during an Integer search appears twice, once per
                        // variable name.
                        foreach (var variable in element.ScopeVariables.FindAll(v => usedVars.Contains(v.Name) && Matches(microflow, type, v.DataType)))
                        {
                            results.Add(new FindResult(microflow, element, Description.TypeAndName(element, false, true), variable.Name));
                        }
                    }
                }
            }
            return results;
        }

        private static bool Matches(IHasContext context, DataType requiredType, DataType variableType)
        {
            // Primitive types need an exact Equals match; for an object or list search, the
            // variable matches whenever CanBeUsedAs, evaluated in the microflow's context, accepts
            // it as the required type.
            return !requiredType.IsObjectOrList ? variableType.Equals(requiredType) : variableType.CanBeUsedAs(context, requiredType);
        }
    }
}
