/*
 * Both overloads keep the current reference when it already converts to a path equal to the new
 * one. Otherwise they build a new reference from the new path, or return null for a null path.
 */
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.DomainModels.Refs
{
	public static class RefsUtil
	{
		public static AttributeRef FromPath(this AttributeRef currentValue, AttributePath newValue)
		{
			if (currentValue != null && Equals(currentValue.ToPath(), newValue)) {
				return currentValue;
			}
			else {
				return newValue?.ToRef();
			}
		}
		
		public static EntityRef FromPath(this EntityRef currentValue, EntityPath newValue)
		{
			if (currentValue != null && Equals(currentValue.ToPath(), newValue)) {
				return currentValue;
			}
			else {
				return newValue?.ToRef();
			}
		}
	}
}
