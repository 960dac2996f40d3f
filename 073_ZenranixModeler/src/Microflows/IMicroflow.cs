/*
 * Microflow contracts. IServerSideMicroflow adds an entity-access flag to a base microflow with
 * callable-document parameters. IMicroflow builds on it with an identifier, called-microflow
 * traversal, signature and side-effect checks, and commit discovery, and it is also a module-role
 * selector document with a URL.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.CopyPaste;
using Zenranix.Modeler.Core.Diagram;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Commands;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Logging;
using Zenranix.Modeler.Microflows.FoldingStrategies;
using Zenranix.Modeler.Microflows.Model;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Resources;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Configuration;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.Storage.Elements;
using Zenranix.Modeler.Storage.Load;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.UI;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility;
using Zenranix.Security;
using ServerMicroflow = Zenranix.Modeler.Microflows.Model.ServerMicroflow;

namespace Zenranix.Modeler.Microflows
{
    public interface IMicroflow : IServerSideMicroflow, IModuleRoleSelectorDocument, IHasUrl
    {   
        MicroflowIdentifier Identifier { get; }

        IEnumerable<IMicroflow> GetCalledMicroflows();

        /// <summary>
        /// Compares the microflow with the declared parameter types and return type and reports the
        /// outcome as a Result.
        /// </summary>
        Result CheckSignature(IList<DataType> declaredParameterTypes, DataType declaredReturnType);

        /// <summary>
        /// Side-effect issues go into the supplied problems collection, and why is a
        /// caller-supplied explanation string.
        /// </summary>
        void CheckSideEffectFree(IProblems problems, string why);
        
        /// <summary>
        /// Each tuple pairs an entity with a document object.
        /// </summary>
        IEnumerable<(IEntity entity, IDocumentObject document)> GetCommits();
    }

    public interface IServerSideMicroflow : IMicroflowBase, ICallableDocument<IMicroflowParameter>
    {
        bool ApplyEntityAccess { get; }
    }
}
