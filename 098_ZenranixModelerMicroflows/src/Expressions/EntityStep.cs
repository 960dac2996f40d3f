/*
 * A path step that names an entity, optionally followed by a further step (Member) that is checked
 * and post-processed against that entity. Check resolves the entity from the context. It then
 * either hands off to the member or yields an object type of the entity itself. Renames of the
 * identifier are written back into the source token.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
  public class EntityStep : PathStep, IPathStepContext
  {
    internal EntityStep(ITextToken entityToken, [CanBeNull] PathStep member)
    {
      this.EntityId = EntityIdentifier.FromString(entityToken.Text);
      // On rename, the token receives the identifier's FullName rather than this step's ToString,
      // so the member's text never enters this token.
      this.EntityId.Changed += (() => entityToken.Text = this.EntityId.FullName);
      this.Member = member;
    }

    public EntityIdentifier EntityId { get; }

    public PathStep Member { get; internal set; }

    public IEntity GetContextEntity(IMicroflowExpressionContext context)
    {
      return this.EntityId.Resolve(context);
    }

    internal override void Postprocess(IEntity entity)
    {
      // Post-processing stops when there is no entity to resolve against or no member to pass it
      // to.
      if (entity == null)
        return;

      if (this.Member == null)
        return;

      // EntityId is resolved relative to the given entity, and the walk continues down the chain
      // only if that resolution succeeds.
      IEntity current = this.EntityId.Resolve(entity);
      if (current != null)
      {
        this.Member.Postprocess(current);
      }
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
      identifiers.Add(this.EntityId);
      // Identifiers are collected in path order: this entity first, then those of the member
      // chain.
      this.Member?.CollectIdentifiers(identifiers);
    }

    internal override DataType Check(IMicroflowExpressionContext context, IEntity contextEntity, ErrorCollection errors)
    {
      var entity = this.EntityId.Resolve(context);
      if (entity == null)
      {
        errors.AddError(ProblemDescriptions.CE0850__UNKNOWN_DESCRIPTION(Description.TypeAndName(this.EntityId)), this.Range);
        return DataType.Unknown;
      }

      // Without a member, the step stands for the entity itself, as an object type of it. With a
      // member, the member's type is the result, checked against the entity resolved here rather
      // than the incoming contextEntity.
      return this.Member?.Check(context, entity, errors) ?? DataType.Object(entity);
    }

    public override string ToString()
    {
      // Rebuilds the path text as the entity, then '/' and the member's text when a member exists.
      return (this.EntityId?.ToString() + (this.Member != null ? "/" + this.Member?.ToString() : ""));
    }
  }
}
