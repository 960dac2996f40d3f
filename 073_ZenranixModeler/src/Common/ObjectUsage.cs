/*
 * Pairs an identifier with the object it should refer to and the usage where it occurs; Apply
 * repoints that identifier to the object's current identifier.
 */
namespace Zenranix.Modeler.Common
{
	public class ObjectUsage
	{
		private readonly IIdentifier identifier;
		private readonly IIdentifiable obj;
		private readonly Usage usage;

		public ObjectUsage(IIdentifier identifier, IIdentifiable obj, Usage usage)
		{
			this.identifier = identifier;
			this.obj = obj;
			this.usage = usage;
		}

		public IIdentifier Identifier
		{
			get { return identifier; }
		}

		public IIdentifiable Obj
		{
			get { return obj; }
		}

		public Usage Usage
		{
			get { return usage; }
		}

		public void Apply()
		{
			identifier.MakeIdenticalTo(obj.Identifier);
		}
	}
}
