using System;

namespace Zenranix.Modeler.UIFramework.Test
{
    /// <summary>
    /// A numbered object for the demo pages to pick, list and show by its caption. Written from
    /// its callers, the UIFramework control demos.
    /// </summary>
    internal class DemoClass
    {
        private static readonly Random random = new Random();

        public DemoClass(int number)
        {
            Number = number;
        }

        public int Number { get; }

        public string Caption => "Demo object " + Number;

        public static DemoClass Random() => new DemoClass(random.Next(1, 1000));

        public override string ToString() => Caption;

        public override bool Equals(object obj) => obj is DemoClass other && other.Number == Number;

        public override int GetHashCode() => Number;
    }
}
