/*
 * Dialog spec for the advanced find that keeps one current factory and query pair, starting with
 * the factory registered for FindDocuments. The user switches factories through a combo box, the
 * chosen factory's info and the query's own controls are shown, and OK only succeeds once the
 * query validates. The caller reads CurrentQuery after the dialog closes.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Find
{
    class FindAdvancedDialog : DefaultFormSpec
    {
        private readonly IFindQueryManager findQueryManager;
        private readonly IProject project;
        private readonly IDialogs dialogs;

        /// <summary>
        /// Factory and query are always replaced together, so the pair stays consistent.
        /// </summary>
        private Tuple<IFindQueryFactory, IFindQuery> current; // <Factory, Query>

        public FindAdvancedDialog([NotNull] IFindQueryManager findQueryManager, [NotNull] IProject project,
            [NotNull] IDialogs dialogs)
        {
            this.findQueryManager = findQueryManager ?? throw new ArgumentNullException(nameof(findQueryManager));
            this.project = project ?? throw new ArgumentNullException(nameof(project));
            this.dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
            SetCurrent(findQueryManager.GetFactory(typeof(FindDocuments)));
        }

        private IFindQueryFactory CurrentFactory
        {
            get { return current.Item1; }
        }

        public IFindQuery CurrentQuery
        {
            get { return current.Item2; }
            // A supplied query brings its own factory, looked up by the query's runtime type.
            set { current = Tuple.Create(findQueryManager.GetFactory(value.GetType()), value); }
        }

        public override LocalizableString OkButtonCaption
        {
            get { return "Find"; }
        }

        public override LocalizableString Title
        {
            get { return "Find Advanced"; }
        }

        public override int Width => 451;

        public override int MaxFormHeight
        {
            get { return 480; }
        }

        void SetCurrent(IFindQueryFactory findDocumentsFactory)
        {
            // Choosing a factory creates a fresh query for the project given at construction,
            // dropping the previous query's settings.
            current = Tuple.Create(findDocumentsFactory, findDocumentsFactory.CreateQuery(project));
        }


        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The combo box reads and writes the current factory; the label and query controls
            // below are built from whatever pair is current when the controls are collected.
            grp.AddComboBox("Search for", findQueryManager.Factories.OrderBy(q => q.Name),
                    q => q.Name.UpperCaseFirst())
                .Get(() => CurrentFactory)
                .Set(SetCurrent);
            grp.AddLabel(CurrentFactory.Info);
            CurrentQuery.CollectControls(grp);
        }

        public override bool OnOKPressed()
        {
            // Returning false keeps the dialog open after the validation message is shown.
            var validation = CurrentQuery.ValidateSearch();
            if (!validation.Successful)
            {
                dialogs.Info(validation.ErrorMessage);
                return false;
            }

            return true;
        }
    }
}
