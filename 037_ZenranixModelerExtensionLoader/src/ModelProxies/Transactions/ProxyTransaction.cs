/*
 * Groups the changes that extensions make to the model so they can be committed or rolled back
 * together. Proxy setters call RunAction, which applies a change at once and records how to undo
 * it. Documents with undo enabled record it in their own undo manager, while other units are kept
 * for saving on commit and get an entry in a local undo list. The Change extension wraps simple
 * property writes in this pattern, and UnitSaver persists the touched units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions
{
    internal class ProxyTransaction : ITransaction, IProxyTransaction
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger(); 
        private readonly string description;
        private readonly IProject project;
        private readonly IUnitSaver unitSaver;

        /// <summary>
        /// True from construction until the first Commit or Rollback. Both of those and RunAction
        /// require it, so a transaction can end only once.
        /// </summary>
        public bool Running { get; private set; }
        /// <summary>
        /// Units changed outside an undo-enabled document. Each one is saved once on commit,
        /// however many changes it received.
        /// </summary>
        private readonly HashSet<IStorageUnit> saveContainers = new HashSet<IStorageUnit>();
        /// <summary>
        /// Documents whose undo transaction is open. The set ensures BeginTransaction runs only
        /// once per document.
        /// </summary>
        private readonly HashSet<IDocument> undoContainers = new HashSet<IDocument>();
        /// <summary>
        /// Undo actions for changes not tracked by a document undo manager, in the order the
        /// changes were made.
        /// </summary>
        private readonly IList<Action> localUndo = new List<Action>();

        public ProxyTransaction(string description, IProject project, IUnitSaver unitSaver)
        {
            this.description = description;
            this.project = project;
            this.unitSaver = unitSaver;
            Running = true;
        }

        /// <inheritdoc />
        public void Commit()
        {
            Validate.Precondition(Running, "Transaction is not active");
            // Running is cleared before saving, so if a save throws, the transaction is already
            // ended and Dispose will not roll it back.
            Running = false;
            // The changes are already applied, so commit only saves the touched units and then
            // closes each document's undo transaction.
            saveContainers.ForEach(c => unitSaver.SaveUnit(c, project));
            undoContainers.ForEach(c => UndoManager.CommitTransaction(c));
        }

        /// <inheritdoc />
        public void Rollback()
        {
            Validate.Precondition(Running, "Transaction is not active");
            Running = false;
            // Each failure is logged and the loop goes on, so one failing undo does not stop the
            // rest.
            undoContainers.ForEach(document =>
            {
                try
                {
                    UndoManager.RollbackTransaction(document);
                }
                catch (Exception x)
                {
                    logger.Log(LogLevel.Error, "Undo action failed", x);
                }
            });
            // Local undo actions run in reverse order, so later changes are undone before
            // earlier ones.
            localUndo.Reverse().ForEach(action =>
            {
                try
                {
                    action.Invoke();
                }
                catch (Exception x)
                {
                    logger.Log(LogLevel.Error, "Undo action failed", x);
                }
            });
        }

        /// <inheritdoc />
        void IDisposable.Dispose()
        {
            // A transaction that was neither committed nor rolled back is rolled back here, so a
            // using block that exits early undoes its changes.
            if (Running)
                Rollback();
        }

        public void RunAction(IStorageUnit container, Action doAction, Action undoAction)
        {
            Validate.Precondition(Running, "Transaction is not running");
            // In both branches the do action runs before its undo is recorded, so a do action that
            // throws leaves no undo entry behind.
            if (container is IDocument doc && doc.UndoManager.Enabled)
            {
                // The first change to a document opens its undo transaction under this
                // transaction's description.
                if (undoContainers.Add(doc))
                    UndoManager.BeginTransaction(doc, description);
                doAction.Invoke();
                doc.UndoManager.AddAction(doAction, undoAction);
            }
            else
            {
                // Non-document units, and documents with undo disabled, are saved on commit and
                // undone from the local list on rollback.
                doAction.Invoke();
                saveContainers.Add(container);
                localUndo.Add(undoAction);
            }
        }
    }

    internal static class ProxyTransactionExtensions
    {
        public static void Change<T>(
            this IProxyTransaction proxyTransaction,
            IStorageUnit container,
            T oldValue,
            T newValue,
            Action<T> doChange,
            bool raiseStructureChange = false)
        {
            // Compares with object.Equals, so equal values, or two nulls, skip the change
            // entirely.
            if (!Equals(oldValue, newValue))
            {
                // The project is found once, through the unit's module, and shared by the do and
                // undo actions. For example, setting Excluded from false to true records a do that
                // sets true and an undo that sets false.
                var project = container.GetModule().Container;
                proxyTransaction.RunAction(container,
                    () =>
                    {
                        doChange(newValue);
                        if (raiseStructureChange)
                            project.RaiseStructureChanged();
                    }, () =>
                    {
                        doChange(oldValue);
                        if (raiseStructureChange)
                            project.RaiseStructureChanged();
                    });
            }
        }
    }

    [Service]
    internal class UnitSaver : IUnitSaver
    {
        private readonly Utility.DIContainer.IContainer container;

        public UnitSaver(Utility.DIContainer.IContainer container)
        {
            this.container = container;
        }

        public void SaveUnit(IStorageUnit unit, IProject project)
        {
            // Headless runs open the project's database file and save the unit directly. Otherwise
            // saving goes through the storage UI, resolved from the container at the time of the
            // call.
            if (ModelerCore.Instance.IsHeadless)
            {
                Database.Do(project.FilePath, true,
                    db => db.Save(unit, null));
            }
            else
            {
                container.Resolve<Zenranix.Modeler.Operations.IStorageUI>()
                    .SaveUnit(project, unit, new HiddenProgressInfo());
            }
        }

        /// <summary>
        /// A progress sink that never reports anything and never cancels, so the save runs without
        /// visible progress.
        /// </summary>
        private class HiddenProgressInfo : Utility.Progress.IProgressInfo
        {
            /// <inheritdoc />
            public bool CancellationPending => false;

            /// <inheritdoc />
            public bool Cancelled { get; set; } = false;

            /// <inheritdoc />
            public CancellationToken CancellationToken => CancellationToken.None;

            /// <inheritdoc />
            public bool IsCancellationRequested => false;

            /// <inheritdoc />
            public void RequestCancellation()
            {
                // NOOP
            }

            /// <inheritdoc />
            public void ThrowIfCancellationRequested()
            {
                // NOOP
            }

            /// <inheritdoc />
            public void ReportMessage(string message)
            {
                // NOOP
            }

            /// <inheritdoc />
            public void ReportMessage(Internationalization.LocalizableString message)
            {
                // NOOP
            }

            /// <inheritdoc />
            public void ReportProgress(long current, long total)
            {
                // NOOP
            }
        }
    }
}
