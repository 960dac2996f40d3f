/*
 * Supplies the user avatar image, possibly null, and signals its updates.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.UserProfile
{
	public interface IUserAvatarProvider
	{
		event Action UserAvatarUpdated;

		[CanBeNull]
		Image GetUserAvatar();
	}
}
