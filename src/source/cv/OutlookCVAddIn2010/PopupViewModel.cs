/*
 * Holds what the popup shows about an agent who wrote again. Setting Recipient points the shared
 * HistoryModel at that address, then copies its last-received and last-replied times.
 */
namespace OutlookCVAddIn2010
{
    using System;

    public class PopupViewModel
    {
        private string recipient;

        /// <summary>
        /// The agent who wrote again; setting it loads their history.
        /// </summary>
        public string Recipient
        {
            get
            {
                return this.recipient;
            }
            set
            {
                var history = HistoryModel.Instance;
                // The history must be pointed at the address before its dates are read.
                // LastReplied stays null when no reply counts.
                history.Recipient = value;
                this.recipient = value;
                this.LastReceived = history.LastReceived;
                this.LastReplied = history.LastReplied;
            }
        }

        public DateTime LastReceived { get; private set; }

        public DateTime? LastReplied { get; private set; }
    }
}
