/*
 * Holds a working-copy identifier under two independent properties. Id and WorkingCopyId store
 * separate values, so setting one leaves the other unchanged.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration
{
    internal class WorkingCopyIdResponse
    {
        private string m_id;

        [UsedImplicitly]
        public string Id { get; set; }

        public string WorkingCopyId
        {
            get { return m_id; }
            [UsedImplicitly]
            set { m_id = value; }
        }
    }
}
