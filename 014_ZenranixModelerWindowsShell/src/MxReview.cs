/*
 * Immutable review entry holding its text, author, rating and time in readonly fields, exposed
 * through getter-only properties.
 */
using System;

namespace Zenranix.Modeler.WindowsShell
{
    public class MxReview
    {
        private readonly string text;
        private readonly string author;
        /// <summary>
        /// The rating is stored as given, with no range check.
        /// </summary>
        private readonly int rating;
        private readonly DateTime dateTime;

        public MxReview(string text, string author, int rating, DateTime dateTime)
        {
            this.text = text;
            this.author = author;
            this.rating = rating;
            this.dateTime = dateTime;
        }

        public string Text
        {
            get
            {
                return text;
            }
        }

        public string Author
        {
            get
            {
                return author;
            }
        }

        public int Rating
        {
            get
            {
                return rating;
            }
        }

        public DateTime DateTime
        {
            get
            {
                return dateTime;
            }
        }
    }
}
