/*
 * One-time conversion that calls FixIDs once for each distinct document containing at least one
 * expression, so a document with many expressions is handled once.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Expressions
{
	class FixIDsOfNewExpressionsConversion : OneTimeConversionBase
	{
		public override string Name { get { return "FixIDsOfNewExpressionsConversion"; } }

		public override void Convert(IProject project)
		{
			foreach (var document in project.GetAllStorageObjects<Expression>().Select(e => e.GetDocument()).Distinct().ToList())
			{
				FixIDs(document);
			}
		}
	}
}
