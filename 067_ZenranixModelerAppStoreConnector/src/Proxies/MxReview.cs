/*
 * One review, stored in readonly fields and exposed through read-only properties. The rating is
 * taken as given; no range is checked.
 */
using System;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public class MxReview
    {
        private readonly string text;
        private readonly string author;
        private readonly int rating;
        private readonly DateTime dateTime;

        public MxReview(string text, string author, int rating, DateTime dateTime)
        {
            this.text = text;
            this.author = author;
            this.rating = rating;
            this.dateTime = dateTime;
        }

        public string Text => text;

        public string Author => author;

        public int Rating => rating;

        public DateTime DateTime => dateTime;
    }
}
