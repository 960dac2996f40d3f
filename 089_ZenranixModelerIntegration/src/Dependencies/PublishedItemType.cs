/*
 * Kinds of published item; only Entity, with EnumMember string "entity".
 */
using System.Runtime.Serialization;

namespace Zenranix.Modeler.Integration.Dependencies
{
	public enum PublishedItemType
	{
		[EnumMember(Value = "entity")]
		Entity
	}
}
