/*
 * Dialog for building a find query: a combo box picks a query factory, the chosen factory's query
 * adds its own controls, and OK validates the query. The current field always pairs a factory with
 * the query it produced, or with a query of the type it handles, and starts from the FindDocuments
 * factory.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    class FindAdvancedDialog : DefaultFormSpec
    {
        private readonly IFindQueryManager findQueryManager;
        private readonly IProject project;

        private Tuple<IFindQueryFactory, IFindQuery> current = null;
        
        public FindAdvancedDialog([NotNull] IFindQueryManager findQueryManager, [NotNull] IProject project)
        {
            this.findQueryManager = findQueryManager ?? throw new ArgumentNullException(nameof(findQueryManager));
            this.project = project ?? throw new ArgumentNullException(nameof(project));
            SetCurrent(findQueryManager.GetFactory(typeof(FindDocuments)));
        }

        public override string OkButtonCaption => "Find";
        public override string Title => "Find Advanced";
        public override int Width => 451;
        public override int MaxFormHeight => 480;
        
        private IFindQueryFactory CurrentFactory => current.Item1;
        public IFindQuery CurrentQuery
        {
            get => current.Item2;
            // Setting a query looks up its factory by the query's runtime type, so the combo box
            // shows the matching entry.
            set => current = Tuple.Create(findQueryManager.GetFactory(value.GetType()), value);
        }
        
        /// <summary>
        /// Each factory change creates a new query for the project, so inputs entered in the
        /// previous query are not carried over.
        /// </summary>
        private void SetCurrent(IFindQueryFactory findDocumentsFactory)
        {
            current = Tuple.Create(findDocumentsFactory, findDocumentsFactory.CreateQuery(project));
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddComboBox("Search for", findQueryManager.Factories.OrderBy(q => q.Name), q => q.Name.UpperCaseFirst())
               .Get(() => CurrentFactory)
               .Set(SetCurrent);
            grp.AddLabel(CurrentFactory.Info);

            CurrentQuery.CollectControls(grp);
        }

        public override bool OnOKPressed()
        {
            // When validation fails, the error is shown and false is returned; only a successful
            // validation returns true.
            Result result = CurrentQuery.ValidateSearch();
            if (!result.Successful)
            {
                Dialogs.Info(result.ErrorMessage);
                return false;
            }

            return true;
        }
    }
}
