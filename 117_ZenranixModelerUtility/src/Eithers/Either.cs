/*
 * Holds a value of one of two types: Left holds an A and Right holds a B, and Evaluate calls only
 * the matching function. Execute adapts two actions to Evaluate by returning a dummy result.
 */
using System;

namespace Zenranix.Modeler.Utility.Eithers
{
    public static class EitherUtil
    {
        /// <summary>
        /// The caller evaluates both left and right; only the one chosen by useLeft is kept.
        /// </summary>
        public static Either<A, B> Condition<A, B>(bool useLeft, A left, B right)
        {
            return useLeft ? new Left<A, B>(left) : new Right<A, B>(right);
        }
    }
    public abstract class Either<A, B>
    {
        public abstract C Evaluate<C>(Func<A, C> left, Func<B, C> right);
        
        public void Execute(Action<A> left, Action<B> right)
        {
            Evaluate(a =>
            {
                left(a);
                return true;
            }, b =>
            {
                right(b);
                return true;
            });
        }
    }

    internal class Right<A, B> : Either<A, B>
    {
        private readonly B b;

        public Right(B b)
        {
            this.b = b;
        }

        public override C Evaluate<C>(Func<A, C> left, Func<B, C> right)
        {
            return right(b);
        }
    }

    internal class Left<A, B> : Either<A, B>
    {
        private readonly A a;
        
        public Left(A a)
        {
            this.a = a;
        }

        public override C Evaluate<C>(Func<A,C> left, Func<B,C> right)
        {
            return left(a);
        }
    }
}
