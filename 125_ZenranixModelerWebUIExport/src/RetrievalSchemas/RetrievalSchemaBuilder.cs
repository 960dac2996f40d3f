/*
 * Collects attribute paths of one entity as runtime strings and packages them, with the schema id
 * and entity name, into a retrieval schema.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.RetrievalSchemas;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas
{
	internal class RetrievalSchemaBuilder
	{
		private readonly Guid schemaId;
		private readonly IEntity entity;
		/// <summary>
		/// Sorted set: paths come out in order and repeats are stored once.
		/// </summary>
		private readonly ISet<string> attributes = new SortedSet<string>();

		public RetrievalSchemaBuilder(Guid schemaId, IEntity entity)
		{
			this.schemaId = schemaId;
			this.entity = entity;
		}

		public void Include(AttributePath attributePath)
		{
			attributes.Add(AttributePath.ToRuntimeStringWithStartpoint(entity, attributePath));
		}

		public RetrievalSchema ToRetrievalSchema()
		{
			return new RetrievalSchema(schemaId, entity.FullName, attributes);
		}
	}
}
