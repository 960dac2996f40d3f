/*
 * Pages through a list of carousel messages by a position index. Right and Left move the index
 * only while it stays inside the list. CurrentMessage reads the message at the index, clamped to
 * the list, and gives an empty message when the list is empty.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    using Zenranix.Modeler.Controls.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CarouselViewModel : ViewModel
    {
        private int currentPosition;

        public int CurrentPosition
        {
            get => this.currentPosition;

            set => this.SetField(ref this.currentPosition, value);
        }

        public CarouselMessage CurrentMessage => GetMessageAtPositionOrAdjacent();

        public List<CarouselMessage> Messages { get; set; } = new List<CarouselMessage>();

        private CarouselMessage GetMessageAtPositionOrAdjacent()
        {
            if (!Messages.Any())
            {
                return new CarouselMessage();
            }

            // Clamps a position that no longer fits the list: position 5 with 3 messages reads
            // index 2, and a negative position reads index 0.
            var position = Math.Min(this.CurrentPosition, this.Messages.Count - 1);
            position = Math.Max(0, position);
            return this.Messages[position];
        }

        public void Right()
        {
            if (CanGoRight)
            {
                ++this.CurrentPosition;
            }
        }

        public void Left()
        {
            if (CanGoLeft)
            {
                --this.CurrentPosition;
            }
        }

        /// <summary>
        /// With an empty list this is 0 &lt; -1, so Right does nothing.
        /// </summary>
        public bool CanGoRight => this.CurrentPosition < this.Messages.Count - 1;

        public bool CanGoLeft => this.CurrentPosition > 0;
    }
}
