/*
 * Service that picks, from all injected action creators, the first one that accepts a given
 * object, and uses it to build a microflow action inside an activity. CreateAction first checks
 * that some creator accepts the object, then scans the creators again to fetch that creator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions;

[Service]
public class MicroflowActionCreatorManager : IMicroflowActionCreatorManager
{
	private readonly IEnumerable<IMicroflowActionCreator> microflowActionCreators;

	public MicroflowActionCreatorManager(
		[NotNull] IEnumerable<IMicroflowActionCreator> microflowActionCreators)
	{
		if (microflowActionCreators == null)
		{
			throw new ArgumentNullException(nameof(microflowActionCreators));
		}

		this.microflowActionCreators = microflowActionCreators;
	}

	public bool CanCreateAction(object obj, MicroflowBase microflowBase)
	{
		Validate.ArgumentNotNull(obj, nameof(obj));
		// This is false when no creators are registered.
		return microflowActionCreators.Any(c => c.CanCreate(microflowBase, obj));
	}

	public MicroflowAction CreateAction(object obj, ActionActivity container)
	{
		// The object must be non-null, because GetType runs here before any validation.
		var type = obj.GetType();

		// Unsupported objects throw instead of producing a null action.
		if (!CanCreateAction(obj, container.GetMicroflow()))
		{
			throw new InvalidOperationException("no action creator for type '" +
				type.FullName + "'.");
		}

		// When several creators accept the same object, enumeration order decides which one is
		// used.
		var creator = microflowActionCreators.First(c => c.CanCreate(container.GetMicroflow(), obj));
		MicroflowAction action = null;
		// Creation runs inside the container's JustDo, and the lambda stores its result in the
		// captured local.
		container.JustDo(() => action = creator.CreateAction(container, obj));
		return action;
	}
}
