/*
 * Generic base that turns a document object of one exact type into a microflow action, adapting
 * the untyped creator interface to a typed abstract factory method.
 */
using System.Diagnostics.Contracts;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

namespace Zenranix.Modeler.Microflows.Actions;

public abstract class MicroflowActionCreator<TDocumentType, TActionType> : IMicroflowActionCreator
	where TActionType : MicroflowAction
{
	public abstract TActionType CreateAction(ActionActivity container, TDocumentType obj);

	public virtual bool CanCreate(MicroflowBase microflowBase, object obj)
	{
		// The match is exact, so a subclass of TDocumentType is rejected unless CanCreate is
		// overridden.
		return obj.GetType() == typeof(TDocumentType);
	}

	[Pure]
	public MicroflowAction CreateAction(ActionActivity container, object obj)
	{
		// The cast throws if obj is not a TDocumentType, so CanCreate must accept the object
		// first.
		return CreateAction(container, (TDocumentType)obj);
	}
}
