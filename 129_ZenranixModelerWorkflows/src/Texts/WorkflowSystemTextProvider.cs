/*
 * Registers the workflow runtime's system texts through the addText callback, one call per message
 * key. Each SystemTextInfo receives a category, a caption, an English text and a Dutch text. For
 * messages with numbered placeholders, trailing strings describe those placeholders in order.
 * Placeholders start at {1}, and the trailing strings follow that numbering.
 */
namespace Zenranix.Modeler.Workflows.Texts
{
    using System;
    using Zenranix.Modeler.Texts;
    using Zenranix.Modeler.Utility;

    [Service]
    public class WorkflowSystemTextProvider : ISystemTextProvider
    {
        public void RegisterTexts(Action<string, SystemTextInfo> addText)
        {
            // The lock/unlock pair: one message for locking a definition that is already locked,
            // the other for unlocking one that is not locked.
            addText("zenranix.platform.workflows.cant_lock_workflow_definition_locked", new SystemTextInfo("Workflow", "Lock workflow definition", "The workflow definition is already locked.", "De workflow definitie is al vergrendeld."));
            addText("zenranix.platform.workflows.cant_unlock_workflow_definition_not_locked", new SystemTextInfo("Workflow", "Unlock workflow definition", "The workflow definition is not locked.", "De workflow definitie is niet vergrendeld."));

            // Both messages cover starting a workflow whose definition is locked. The second is
            // for calling a sub-workflow, where {1} is that workflow's definition name per the
            // trailing description.
            addText("zenranix.platform.workflows.cant_instantiate_workflow_definition_locked", new SystemTextInfo("Workflow", "Lock workflow definition", "Can't create a new workflow instance because the workflow definition is locked.", "Kan geen nieuwe workflow starten omdat de workflow definitie vergrendeld is."));
            addText("zenranix.platform.workflows.cant_instantiate_workflow_sub_workflow_definition_locked", new SystemTextInfo("Workflow", "Lock workflow definition", "Workflow {1} is locked. You can't call it in this workflow. Please contact your System Administrator.", "Workflow {1} is vergrendeld en kan niet worden aangeroepen in deze workflow. Neem contact op met de applicatiebeheerder.", "workflow definition name"));

            // The English text puts {2} before {1}. By the trailing descriptions, {1} is the
            // workflow state and {2} the definition name, so each translation must keep the
            // numbers rather than the word order.
            addText("zenranix.platform.workflows.cant_notify_workflow_wrong_state", new SystemTextInfo("Workflow", "Notify workflow instance", "Can't notify workflow {2} because it has state {1}.", "Workflow {2} kan niet worden genotificeerd in status {1}.", "workflow state", "workflow definition name"));
            // Three distinct admin-page failures: the workflow does not exist, no admin page is
            // defined, or the definition was deleted. Each has its own key and caption.
            addText("zenranix.platform.workflows.cant_open_workflow_admin_page_workflow_not_found", new SystemTextInfo("Workflow", "Admin page workflow not found", "Can’t open the workflow page because the related workflow does not exist.", "Kan de workflow admin pagina niet openen, want de workflow bestaat niet."));
            addText("zenranix.platform.workflows.cant_open_workflow_admin_page_page_not_provided", new SystemTextInfo("Workflow", "Admin page not provided", "No workflow admin page is defined for this workflow. Please contact your System Administrator.", "Kan de workflow admin pagina niet openen, want deze is niet gedefinieerd. Neem contact op met de applicatiebeheerder."));
            addText("zenranix.platform.workflows.cant_open_workflow_admin_page_definition_not_found", new SystemTextInfo("Workflow", "Admin page issue", "Can't open the workflow admin page because the related workflow definition was deleted. Please contact your System Administrator.", "Kan de workflow admin pagina niet openen, want de workflow definitie is verwijderd. Neem contact op met de applicatiebeheerder."));
            // Jump-to options are refused when the instance's current state, {1}, does not allow
            // them.
            addText("zenranix.platform.workflows.adhoc_jumpto_not_allowed", new SystemTextInfo("Workflow", "Generate Jump-To Details", "Can't generate jump-to options for this workflow instance because its current state ({1}) does not allow it.", "Kan de jump-to opties niet genereren voor deze workflow instantie, omdat de huidige status ({1}) het niet toestaat.", "workflow state"));

            // Failures when opening a user task: it was already completed by another user, or it
            // is assigned to someone else.
            addText("zenranix.platform.workflows.cant_open_task_does_not_exist", new SystemTextInfo("Workflow", "Open User task does not exist", "You can't pick up this user task because another user already completed it.", "Je kunt deze taak niet oppakken, omdat een andere gebruiker deze al afgerond heeft."));
            addText("zenranix.platform.workflows.cant_open_task_assigned_to_someone_else", new SystemTextInfo("Workflow", "Open User task assigned to someone else", "You can’t open this user task because it is assigned to someone else.", "Je kunt deze taak niet openen, omdat deze al aan iemand anders is toegewezen."));
            // Completing a user task requires a named user.
            addText("zenranix.platform.workflows.only_named_users_can_complete_user_task", new SystemTextInfo("Workflow", "Complete User task only named users", "Only named users can complete a user task.", "Alleen ingelogde gebruikers kunnen een taak afronden."));
            // Completion failures each have their own key, so the runtime can report the exact
            // cause: the task is not assigned to the user, it has the wrong state, or the workflow
            // has the wrong state.
            addText("zenranix.platform.workflows.cant_complete_task_not_assigned_to_you", new SystemTextInfo("Workflow", "Complete User task not assigned to you", "You can't complete this user task because it is not assigned to you.", "Je kunt deze taak niet afronden, want de taak is niet aan jou toegewezen."));
            // This message covers an outcome already set for this user, which differs from the
            // whole task being completed in the next key.
            addText("zenranix.platform.workflows.cant_complete_task_outcome_already_set_by_you", new SystemTextInfo("Workflow", "Complete User task already set", "You can't complete this user task because an outcome has already been set for this user.", "Je kunt deze taak niet afronden, want er is al een uitkomst gezet voor deze gebruiker."));
            addText("zenranix.platform.workflows.cant_complete_task_already_completed", new SystemTextInfo("Workflow", "Complete User task already completed", "You can't complete this user task because it is already completed.", "Je kunt deze taak niet afronden, want deze is al afgerond."));
            addText("zenranix.platform.workflows.cant_complete_task_not_in_progress", new SystemTextInfo("Workflow", "Complete User task not in progress", "You can't complete this user task because it is not in progress.", "Je kunt deze taak niet afronden, want deze is niet actief."));
            addText("zenranix.platform.workflows.cant_complete_task_workflow_not_in_progress", new SystemTextInfo("Workflow", "Complete User task workflow not in progress", "You can't complete this user task because the workflow instance containing it is not in progress.", "Je kunt deze taak niet afronden, want de workflow waar deze onderdeel van is is niet actief."));
            // The completion message for an internal issue tells the user to contact the system
            // administrator instead of naming a specific cause.
            addText("zenranix.platform.workflows.cant_complete_task_internal_error", new SystemTextInfo("Workflow", "Complete User task internal error", "You can’t complete this user task because there is an internal issue with it. Please contact your System Administrator.", "Je kunt deze taak niet afronden, want er is een interne fout opgetreden. Neem contact op met de applicatiebeheerder."));
        }
    }
}
