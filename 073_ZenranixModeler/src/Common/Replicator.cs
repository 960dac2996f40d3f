using System;

using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Common
{
  /// <summary>
  /// Copy helpers that wrap storage copies in one undo step when the destination container provides
  /// an undo manager.
  /// </summary>
  public static class Replicator
  {
    /// <summary>
    /// Make a copy of the given source object. Use the container IStorageObject as the destination.
    /// Undo is automatically handled when the container is an IDocument.
    /// </summary>
    /// <param name="src">The source object to copy</param>
    /// <param name="dstContainer">The destination container.</param>
    public static T MakeCopy<T>([NotNull] this T src, [NotNull] IStorageObject dstContainer) where T : IStorageObject
    {
      Validate.ArgumentNotNull(src, nameof(src));
      Validate.ArgumentNotNull(dstContainer, nameof(dstContainer));

      // Uses the container's runtime type, not its static type, as the destination type.
      return Replicator.MakeCopy<T>(src, dstContainer, dstContainer.GetType());
    }

    /// <summary>
    /// Make a copy of the given source object. Use the container IStorageObject for ID calculation. 
    /// Undo is automatically handled when the container is an IDocument.The destination type is explicitly specified.
    /// </summary>
    /// <param name="src">The source object to copy</param>
    /// <param name="dstContainer">The destination container, can be null.</param>
    /// <param name="dstContainerType">The destination container type.</param>
    public static T MakeCopy<T>([NotNull] this T src, [CanBeNullAttribute] IStorageObject dstContainer, [NotNull] Type dstContainerType) where T : IStorageObject
    {
      Validate.ArgumentNotNull(src, nameof(src));

      T clone = default(T);
      // A null container fails this test, so copies into no container never create an undo step.
      if (dstContainer is IUndoManagerProvider manager)
      {
        // clone is set inside the closure; it stays default(T) if the action does not run.
        UndoManager.JustDo(manager, () => clone = StorageUtil.MakeCopy(src, dstContainer, dstContainerType));
      }
      else
      {
        clone = StorageUtil.MakeCopy(src, dstContainer, dstContainerType);
      }
      return clone;
    }

    /// <summary>
    /// Make a clone of the given source object. Preserves IDs. Use the container IStorageObject for ID calculation.
    /// Undo is automatically handled when the container is an IDocument.
    /// </summary>
    /// <param name="src">The source object to clone</param>
    /// <param name="dstContainer">The destination container.</param>
    public static T MakeClone<T>([NotNull] this T src, [NotNull] IStorageObject dstContainer) where T : class, IStorageObject
    {
      if (src == null)
      {
        throw new ArgumentNullException(nameof(src));
      }
      if (dstContainer == null)
      {
        throw new ArgumentNullException(nameof(dstContainer));
      }

      T clone = default(T);
      // Same undo handling as MakeCopy, but the destination type always comes from the container's
      // runtime type.
      if (dstContainer is IUndoManagerProvider manager)
      {
        UndoManager.JustDo(manager, () => clone = StorageUtil.MakeClone(src, dstContainer, dstContainer.GetType()));
      }
      else
      {
        clone = StorageUtil.MakeClone(src, dstContainer, dstContainer.GetType());
      }
      return clone;
    }

    /// <summary>
    /// Copies the source object to the destination.
    /// </summary>
    /// <param name="src">Source object</param>
    /// <param name="dst">Destination object</param>
    public static void CopyTo<T>([NotNull] T src, [NotNull] T dst) where T : class, IStorageObject
    {
      if (src == null)
      {
        throw new ArgumentNullException(nameof(src));
      }
      if (dst == null)
      {
        throw new ArgumentNullException(nameof(dst));
      }

      // This path starts no undo step of its own.
      StorageUtil.CopyTo(src, dst);
    }
  }
}
