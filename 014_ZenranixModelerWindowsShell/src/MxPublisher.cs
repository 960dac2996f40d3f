/*
 * Immutable description of a publisher: its type, number, name, profile text, logo URL, and the
 * number and name of an organisation, all set once in the constructor.
 */
namespace Zenranix.Modeler.WindowsShell
{
    public class MxPublisher
    {
        /// <summary>
        /// Arguments are stored one to one. number and organisationNumber are separate values, and
        /// nothing here checks that they agree.
        /// </summary>
        public MxPublisher(PublisherType type, long number, string name, string profile, string logoUrl, long organisationNumber, string organisationName)
        {
            Type = type;
            Number = number;
            Name = name;
            Profile = profile;
            LogoUrl = logoUrl;
            OrganisationNumber = organisationNumber;
            OrganisationName = organisationName;
        }

        public PublisherType Type { get; private set; }

        public string Name { get; private set; }

        public string Profile { get; private set; }

        public long Number { get; private set; }

        public string LogoUrl { get; private set; }

        public long OrganisationNumber { get; private set; }

        public string OrganisationName { get; private set; }
    }
}
