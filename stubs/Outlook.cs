// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): a session of folders holding mail items,
// an explorer with a selection, and mail items that reply, attach, show and delete themselves.
// What Outlook would show the user (a displayed item, a deleted one) is printed to the console.
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;

    public enum OlDefaultFolders
    {
        olFolderSentMail = 5,
        olFolderInbox = 6,
    }

    public class Application
    {
        private readonly Explorer explorer = new Explorer();

        public Explorer ActiveExplorer()
        {
            return this.explorer;
        }
    }

    public class Explorer
    {
        public Explorer()
        {
            this.Session = new NameSpace();
            this.Selection = new Selection();
        }

        public NameSpace Session { get; private set; }

        public Selection Selection { get; set; }
    }

    public class NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, MAPIFolder> folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            MAPIFolder folder;
            if (!this.folders.TryGetValue(folderType, out folder))
            {
                folder = this.folders[folderType] = new MAPIFolder();
            }
            return folder;
        }
    }

    public class MAPIFolder
    {
        public MAPIFolder()
        {
            this.Items = new Items();
        }

        public Items Items { get; private set; }
    }

    /// <summary>
    /// The items of a folder; an item added here knows its folder, so that it can delete itself.
    /// </summary>
    public class Items : Collection<object>
    {
        protected override void InsertItem(int index, object item)
        {
            var mailItem = item as MailItem;
            if (mailItem != null)
            {
                mailItem.Parent = this;
            }
            base.InsertItem(index, item);
        }
    }

    /// <summary>
    /// The selected items, indexed from 1 as in Outlook.
    /// </summary>
    public class Selection
    {
        private readonly object[] items;

        public Selection(params object[] items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return this.items.Length; }
        }

        public object this[int index]
        {
            get { return this.items[index - 1]; }
        }
    }

    public class Recipient
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// Attached file paths; like Outlook, it refuses a file that does not exist.
    /// </summary>
    public class Attachments : Collection<string>
    {
        protected override void InsertItem(int index, string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Cannot find this file. Verify the path and file name are correct: " + path, path);
            }
            base.InsertItem(index, path);
        }
    }

    public class MailItem
    {
        public MailItem()
        {
            this.Recipients = new List<Recipient>();
            this.Attachments = new Attachments();
        }

        public string Subject { get; set; }

        public string To { get; set; }

        public string BCC { get; set; }

        public string Body { get; set; }

        public string SenderName { get; set; }

        public string SenderEmailAddress { get; set; }

        public DateTime SentOn { get; set; }

        public List<Recipient> Recipients { get; private set; }

        public Attachments Attachments { get; private set; }

        internal Items Parent { get; set; }

        /// <summary>
        /// A new, unsent item addressed to the sender, quoting this one.
        /// </summary>
        public MailItem Reply()
        {
            var reply = new MailItem
            {
                To = this.SenderEmailAddress,
                Subject = "RE: " + this.Subject,
                Body = "\n\n-----Original Message-----\nFrom: " + this.SenderName + "\nSubject: " + this.Subject + "\n\n" + this.Body,
            };
            reply.Recipients.Add(new Recipient { Address = this.SenderEmailAddress });
            return reply;
        }

        public void Display()
        {
            Console.WriteLine("To: " + this.To);
            Console.WriteLine("BCC: " + this.BCC);
            Console.WriteLine("Subject: " + this.Subject);
            foreach (var path in this.Attachments)
            {
                Console.WriteLine("Attachment: " + path);
            }
            Console.WriteLine();
            Console.WriteLine(this.Body);
        }

        /// <summary>
        /// This only removes the item from its folder; Outlook moves a deleted item to Deleted
        /// Items.
        /// </summary>
        public void Delete()
        {
            this.Parent?.Remove(this);
            Console.WriteLine("Deleted: " + this.Subject);
        }
    }
}
