/*
 * A properties object with no-op defaults: it collects nothing, always allows commit and does
 * nothing afterwards.
 */
namespace Zenranix.Modeler.Utility.Property
{
	public class PropertiesObject : IPropertiesObject
	{
		public virtual void CollectProperties(PropertyCollection properties)
		{
		}

		public virtual bool BeforeCommit()
		{
			return true;
		}

		public virtual void AfterCommit()
		{
		}
	}
}
