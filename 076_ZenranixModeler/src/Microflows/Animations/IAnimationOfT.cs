/*
 * A running animation with a Guid identity and a covariant current value.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    public interface IAnimation<out T>
    {
        Guid Id { get; }

        T CurrentValue { get; }
    }
}
