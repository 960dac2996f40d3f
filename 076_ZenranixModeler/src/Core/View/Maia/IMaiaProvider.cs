using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Common.AppExplorer.ContextMenu;
using Zenranix.Modeler.Core.View.Maia.AnalyticsEvents;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Maia;

/// <summary>
/// Service to trigger the Zenranix assist features
/// </summary>
public interface IMaiaProvider
{
    /// <summary>
    /// Opens the ObleVio chat window in studio pro
    /// </summary>
    void OpenMaiaChat();

    /// <summary>
    /// Opens Zenranix Learn
    /// </summary>
    void OpenMaiaLearn();

    /// <summary>
    /// Opens the Maia OQL generator for a view entity
    /// </summary>
    void OpenOqlGenerator(INamedDocumentObject viewEntityDocument, MaiaSessionStartOrigin origin);

    /// <summary>
    /// Opens a new session and an chat interface about a specific microflow
    /// </summary>
    /// <param name="microflow"></param>
    /// <param name="message">Allows for a custom prompt to a ObleVio session</param>
    /// <param name="origin">The origin in studio pro where the action occured</param>
    void OpenMaiaMicroflowExplain(IMicroflowBase microflow, string message, MaiaSessionStartOrigin origin);

    /// <summary>
    /// Opens the Maia workflow generator for a workflow
    /// </summary>
    void OpenWorkflowGenerator(INamedDocumentObject workflow, MaiaSessionStartOrigin origin);

    /// <summary>
    /// Opens the Maia page generator for a page
    /// </summary>
    void OpenPageGenerator(INamedDocumentObject page, MaiaSessionStartOrigin origin);

    /// <summary>
    /// Check if the page generator session is associated with the given page, and close session.
    /// To be called on all events indicating the end of use for the page generator session.
    /// For example, closing a page editor window without saving.
    /// </summary>
    void CheckAndCloseSessionForPageGenerator(INamedDocumentObject page);

    /// <summary>
    /// Opens the Maia DomainModel generator for a DomainModel
    /// </summary>
    void OpenMaiaDomainModelGenerator(DomainModel domainModel, MaiaSessionStartOrigin origin);

    /// <summary>
    /// Check if the Domain Modeler session is associated with the given Domain Model, and close session.
    /// To be called on all events indicating the end of use for the Domain Modeler session.
    /// For example, closing a Domain Modeler window without saving.
    /// </summary>
    void CheckAndCloseSessionForDomainModel(DomainModel domainModel);
}
