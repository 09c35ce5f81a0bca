// The host's part, played here as Outlook would play it: a session whose inbox holds one message
// built from the command line, selected; the add-in created as the VSTO runtime creates it; its ribbon
// loaded, and the buttons named on the command line pressed.
namespace OutlookCVAddIn2010.Example
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Outlook;

    public static class Program
    {
        private const string Usage = "usage: Example.exe [--mail ADDRESS NAME SUBJECT] BUTTON... (Send, Delete, Config, Export, About)";

        /// <summary>
        /// Returns 2 when the arguments cannot be used (too few after --mail, or an unknown button)
        /// and 0 otherwise.
        /// </summary>
        public static int Main(string[] args)
        {
            var application = new Application();
            var inbox = application.ActiveExplorer().Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items;
            var buttons = args.AsEnumerable();
            if (args.Length > 0 && args[0] == "--mail")
            {
                // --mail needs three values after it: address, name and subject.
                if (args.Length < 4)
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
                var mail = new MailItem { SenderEmailAddress = args[1], SenderName = args[2], Subject = args[3] };
                inbox.Add(mail);
                // The message is both in the inbox and selected, so a button acting on the
                // selection, such as Delete, changes the inbox count printed at the end.
                application.ActiveExplorer().Selection = new Selection(mail);
                // The first four arguments are used up by --mail; the rest are button ids.
                buttons = args.Skip(4);
            }

            var addIn = new ThisAddIn(application);
            var ribbon = addIn.RequestRibbon();
            var customUI = XDocument.Parse(ribbon.GetCustomUI("Microsoft.Outlook.Explorer"));
            // onLoad is called before any button, as Office loads the ribbon before the user can
            // press one.
            Call(ribbon, customUI.Root.Attribute("onLoad").Value, new RibbonUI());

            foreach (var id in buttons)
            {
                // Ids must match exactly and case-sensitively; the first matching button is used.
                var button = customUI.Descendants().FirstOrDefault(e => e.Name.LocalName == "button" && (string)e.Attribute("id") == id);
                if (button == null)
                {
                    Console.Error.WriteLine("no button " + id + "; " + Usage);
                    return 2;
                }
                Console.WriteLine("== " + button.Attribute("label").Value);
                Call(ribbon, button.Attribute("onAction").Value, new RibbonControl());
            }

            Console.WriteLine("Inbox: " + inbox.Count + " message(s)");
            addIn.Unload();
            return 0;
        }

        /// <summary>
        /// Calls a ribbon callback by name; like Office, a callback's failure is reported and the host goes on.
        /// </summary>
        private static void Call(IRibbonExtensibility ribbon, string callback, object argument)
        {
            try
            {
                // Only an exception thrown inside the callback arrives wrapped in
                // TargetInvocationException and is reported. The tests keep every callback a
                // public method of Ribbon1.
                ribbon.GetType().GetMethod(callback).Invoke(ribbon, new[] { argument });
            }
            catch (TargetInvocationException ex)
            {
                Console.WriteLine(callback + " failed: " + ex.InnerException.Message);
            }
        }

        private class RibbonUI : IRibbonUI
        {
        }

        private class RibbonControl : IRibbonControl
        {
        }
    }
}
