/*
 * Tracks, per email recipient, when a CV reply was sent to them and whether a reply or forward to
 * that address was later found in Sent Mail, using the isolated storage dictionary. Each recipient
 * key holds comma-separated entries, newest first, each a 19-character sortable timestamp followed
 * by a one-letter flag, "N" until a matching sent item is found and "Y" after. The FirstUse and
 * LastUse keys hold bare timestamps. CheckLastUse records each send and, when an earlier LastUse
 * exists, starts a background scan of Sent Mail that can flip the newest entry to "Y". Recipient,
 * Purge and ToXml read the same format back.
 */
namespace OutlookCVAddIn2010
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using Microsoft.Office.Interop.Outlook;
    using System.Xml.Linq;

    public class HistoryModel
    {
        /// <summary>
        /// Separator between entries in a recipient's stored value.
        /// </summary>
        private static char[] comma = ",".ToCharArray();
        private IsolatedStorageSettings storage;
        private Application application;
        /// <summary>
        /// Runs the Sent Mail scan off the calling thread; DoBackgroundWork is its only handler.
        /// </summary>
        private BackgroundWorker worker;

        public HistoryModel(Application application)
        {
            this.storage = IsolatedStorageSettings.ApplicationSettings;
            this.application = application;
            this.worker = new BackgroundWorker();
            this.worker.DoWork += this.DoBackgroundWork;
        }

        public static HistoryModel Instance
        {
            get;
            set;
        }

        /// <summary>
        /// isnt always available if isolated storage isnt avail 
        /// </summary>
        public static bool Available
        {
            get
            {
                return IsolatedStorageSettings.Initialised;
            }
        }

        public DateTime? LastReplied
        {
            get;
            set;
        }

        public DateTime LastReceived
        {
            get;
            set;
        }

        private string Timestamp
        {
            get
            {
                // The "s" format is yyyy-MM-ddTHH:mm:ss, exactly 19 characters in local time with
                // no offset; every Substring(0, 19) and Substring(19, 1) in this class depends on
                // that length.
                return DateTime.Now.ToString("s");
            }
        }

        /// <summary>
        /// Setting a recipient fills LastReceived and LastReplied from that recipient's stored
        /// entries; the key must exist, because reading a missing key fails.
        /// </summary>
        public string Recipient
        {
            set
            {
                var arr = storage[value].Split(comma);
                // Entries are newest first, so arr[0] gives the latest send; for "<t2>N,<t1>Y",
                // LastReceived is t2 and LastReplied is t1, the first entry carrying "Y".
                var timestamp = arr[0].Substring(0, 19);
                var reply = arr.FirstOrDefault(x => x.Substring(19, 1) == "Y");
                
                LastReceived = DateTime.Parse(timestamp);
                // Null when no entry has been flagged as replied.
                LastReplied = reply != null ? (DateTime?)DateTime.Parse(reply.Substring(0, 19)) : null;

            }
        }

        public bool ExportAvailable
        {
            get
            {
                return this.storage.ContainsKey("FirstUse") && this.storage.ContainsKey("LastUse");
            }
        }

        public void Clear()
        {
            this.storage.Clear();
        }

        /// <summary>
        /// Drops every recipient entry older than the given number of days; for example, days 30
        /// keeps only entries stamped within the last 30 days. A recipient left with no entries is
        /// deleted, and FirstUse and LastUse are never touched.
        /// </summary>
        public void Purge(int days)
        {
            var cutoff = DateTime.Now.Subtract(new TimeSpan(days, 0, 0, 0));
            // Keys is an array read from the store once, so rewriting or deleting files inside the
            // loop does not change what is iterated.
            foreach (var key in this.storage.Keys.Where(x => x != "FirstUse" && x != "LastUse"))
            {
                var elements = storage[key].Split(comma)
                    .Where(x => DateTime.Parse(x.Substring(0, 19)) > cutoff);

                var remaining = string.Join(",", elements);

                if (remaining.Length > 0)
                {
                    storage[key] = remaining;
                }
                else
                {
                    storage.Remove(key);
                }
            }
        }

        /// <summary>
        /// Produces an agents element with firstUse and lastUse attributes, one agent per recipient
        /// named by its key, and one email per stored entry with its date and replied flag; a
        /// missing FirstUse or LastUse gives an empty attribute.
        /// </summary>
        public XElement ToXml()
        {
            var agents =
                new XElement("agents",
                    new XAttribute("firstUse", storage.ContainsKey("FirstUse") ? storage["FirstUse"] : ""),
                    new XAttribute("lastUse", storage.ContainsKey("LastUse") ? storage["LastUse"] : ""),
                    storage.Where(s => s.Key != "FirstUse" && s.Key != "LastUse")
                        .Select(s =>
                            new XElement("agent",
                                new XAttribute("name", s.Key),
                                s.Value.Split(comma).Select(e =>
                                    new XElement("email",
                                        new XAttribute("date", e.Substring(0, 19)),
                                        new XAttribute("replied", e.Substring(19, 1))
                                        )
                                    )
                                )
                            )
                    );

            return agents;
        }

        public bool Contains(string recipient)
        {
            return storage.ContainsKey(recipient);
        }

        public void CheckFirstUse()
        {
            if (!storage.ContainsKey("FirstUse"))
            {
                storage["FirstUse"] = Timestamp;
            }
        }

        /// <summary>
        /// Records the send to recipient. If LastUse already exists and no scan is running, it also
        /// starts a Sent Mail scan covering items since that earlier LastUse. The previous LastUse
        /// must be parsed before UpdateStorage overwrites it with now. While a scan is running, the
        /// send is recorded but no new scan starts.
        /// </summary>
        public void CheckLastUse(string recipient)
        {
            if (storage.ContainsKey("LastUse") && !worker.IsBusy)
            {
                var lastUse = DateTime.Parse(storage["LastUse"]);
                UpdateStorage(recipient);
                worker.RunWorkerAsync(lastUse);
            }
            else
            {
                UpdateStorage(recipient);
            }

        }

        private void UpdateStorage(string recipient)
        {
            // Prepends "<now>N" to any existing entries, so an existing "<t1>Y" becomes
            // "<now>N,<t1>Y", then moves LastUse to now.
            storage[recipient] = Timestamp + "N" + (storage.ContainsKey(recipient) ? "," + storage[recipient] : "");
            storage["LastUse"] = Timestamp;

        }

        public void DoBackgroundWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the earlier LastUse passed to RunWorkerAsync in CheckLastUse.
            var lastUse = (DateTime)e.Argument;
            GetRecentSentItems(lastUse);

        }
        
        /// <summary>
        /// Only a recipient's newest entry is checked: it becomes "Y" when it is "N" and the sent
        /// item's time is less than 10 minutes after its timestamp. For an entry at 09:30:00, a
        /// sent item at 09:35 gives 5 minutes and is flagged, while one at 09:45 gives 15 and is
        /// not. A send time earlier than the entry gives a negative difference and also counts.
        /// </summary>
        private void GetRecentSentItems(DateTime lastUse)
        {
            var sentMail = application.ActiveExplorer().Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
            Items items = sentMail.Items;
           
            var senders = GetCandidates(items, lastUse);

            foreach (Sender sender in senders)
            {
                var key = sender.Address;
                if (storage.ContainsKey(key))
                {
                    var entries = storage[key];
                    var timestamp = entries.Substring(0, 19);
                    var reply = entries.Substring(19, 1);

                    var message = DateTime.Parse(timestamp);
                    if(sender.Sent.Subtract(message).TotalMinutes < 10 && reply == "N")
                    {
                        // Substring(20) keeps everything after the flag, including the comma
                        // before older entries, so only the one flag character changes.
                        storage[key] = timestamp + "Y" + entries.Substring(20);
                    }

                }
            }
        }

        /// <summary>
        /// Collects sent items whose subject starts with "RE:" or "FW:" (case-sensitive) and that
        /// went to exactly one address. The cutoff is the earlier of lastUse and one week ago, so
        /// at least the past seven days are always scanned.
        /// </summary>
        private List<Sender> GetCandidates(Items items, DateTime lastUse)
        {
            var results = new List<Sender>();

            var weekAgo = DateTime.Now.Subtract(new TimeSpan(7, 0, 0, 0)); // 7 * 24 * 60 * 60  ====  7 days
            var cutoff = lastUse < weekAgo ? lastUse : weekAgo;  
            var quotes = "'".ToCharArray();
            // here we want to search through the messages and record the sender and receipt times.
            foreach (var o in items)
            {
                var mailItem = o as MailItem;
                if (mailItem != null && mailItem.SentOn > cutoff && (mailItem.Subject.StartsWith("RE:") || mailItem.Subject.StartsWith("FW:")))
                {
                    // To holds display text; when it has no "@", the address is taken from the
                    // first Recipient instead.
                    var to = mailItem.To.Trim(quotes);
                    if (!to.Contains("@"))
                    {
                        to = FirstRecipientAddress(mailItem);
                    }
                    // ignore multiple recipients
                    if (to.Contains("@") && !to.Contains(";"))
                    {
                        results.Add(new Sender { Address = to, Sent = mailItem.SentOn });
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the first recipient's Address, or an empty string when there are none, which
        /// then fails the "@" check in GetCandidates.
        /// </summary>
        private string FirstRecipientAddress(MailItem item)
        {
            foreach (dynamic recipient in item.Recipients)
            {
                return recipient.Address;
            }
            return "";
        }

        private class Sender
        {
            public string Address { get; set; }

            public DateTime Sent { get; set; }
        }
    }
}
