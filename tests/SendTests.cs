/*
 * Tests the reply path, the agent history and the settings dictionary. The first test runs
 * SendViewModel and reads back what Display printed. The second records an agent's mail and checks
 * which Sent Items replies count as answers. The third checks how storage answers for absent keys
 * and for pairs whose value differs.
 */
namespace OutlookCVAddIn2010.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using Microsoft.Office.Interop.Outlook;
    using Xunit;

    public class SendTests
    {
        [Fact]
        public void ShowReplyShowsTheStockReplyWithTheCV()
        {
            var cv = CVModel.Instance;
            // A temporary file that exists, because adding an attachment throws
            // FileNotFoundException for a missing path.
            cv.PathToCV = Path.GetTempFileName();
            string recipient = null;

            var shown = Host.Shown(() => recipient = new SendViewModel().ShowReply(Host.AgentMail()));

            Assert.Equal(Host.Agent, recipient);
            Assert.Contains("To: " + Host.Agent + "\n", shown);
            Assert.Contains("BCC: " + cv.HomeEmailAddress + "\n", shown);
            Assert.Contains("Attachment: " + cv.PathToCV + "\n", shown);
            // Only the first word of the sender name is used, so the greeting is the salutation
            // and the first name. Message is followed directly by the quoted original, which
            // begins with a line break.
            Assert.Contains("\n\n" + cv.Salutation + " Jane,\n\n" + cv.Message + "\n", shown);
            Assert.Contains("Are you free?", shown);

            // The suffixed path names no file, so ShowReply throws at the attachment, after the
            // reply is created but before Display.
            cv.PathToCV = cv.PathToCV + ".missing";
            Assert.Throws<FileNotFoundException>(() => new SendViewModel().ShowReply(Host.AgentMail()));
        }

        [Fact]
        public void HistoryShowsTheAgentsLastEmailAndWhetherItWasAnswered()
        {
            var application = new Application();
            var history = Host.EmptyHistory(application);
            Assert.False(history.Contains(Host.Agent));
            // CheckFirstUse and then CheckLastUse record the agent's mail as received now; every
            // test here calls them in this order.
            history.CheckFirstUse();
            history.CheckLastUse(Host.Agent);
            Assert.True(history.Contains(Host.Agent));

            var popup = new PopupViewModel { Recipient = Host.Agent };
            var received = popup.LastReceived;
            Assert.InRange(DateTime.Now - received, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            Assert.Null(popup.LastReplied);

            // replies in Sent Items count only when sent within ten minutes of the agent's email
            var sent = application.ActiveExplorer().Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items;
            // A reply twenty minutes after the agent's mail falls outside the window, so
            // LastReplied stays null. A reply two minutes after falls inside, so LastReplied
            // becomes the received time.
            foreach (var minutes in new[] { 20, 2 })
            {
                var reply = new MailItem { Subject = "RE: Java contract", To = "Jane Recruiter", SentOn = received.AddMinutes(minutes) };
                reply.Recipients.Add(new Recipient { Address = Host.Agent });
                sent.Add(reply);
                // The background work is called directly with the received time, so Sent Items are
                // scanned synchronously. Setting Recipient again then reloads the dates.
                history.DoBackgroundWork(history, new DoWorkEventArgs(received));
                popup.Recipient = Host.Agent;
                Assert.Equal(minutes < 10 ? received : (DateTime?)null, popup.LastReplied);
            }
        }

        [Fact]
        public void StorageAnswersForMissingKeysAndPairs()
        {
            var storage = IsolatedStorageSettings.ApplicationSettings;
            storage.Clear();
            string value;

            Assert.False(storage.ContainsKey(Host.Agent));
            Assert.False(storage.TryGetValue(Host.Agent, out value));
            // A failed TryGetValue leaves the out value null.
            Assert.Null(value);
            Assert.False(storage.Remove(Host.Agent));

            storage[Host.Agent] = "first";
            var other = new KeyValuePair<string, string>(Host.Agent, "other");
            // Pairs match on both key and value, so the stored key with a different value is
            // neither contained nor removable.
            Assert.False(storage.Contains(other));
            Assert.False(storage.Remove(other));
            Assert.True(storage.Remove(new KeyValuePair<string, string>(Host.Agent, "first")));
            Assert.False(storage.ContainsKey(Host.Agent));
        }
    }
}
