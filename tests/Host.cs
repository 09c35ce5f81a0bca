// Registry and isolated storage are shared by all tests: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace OutlookCVAddIn2010.Tests
{
    using System;
    using System.IO;
    using Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// What the tests do as Outlook and its user would.
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// The sender of AgentMail, and the key the history stores for that agent.
        /// </summary>
        public const string Agent = "jane@agency.example";

        public static MailItem AgentMail()
        {
            // The sender name splits to its first word in the salutation, as the reply tests
            // expect.
            return new MailItem { SenderEmailAddress = Agent, SenderName = "Jane Recruiter", Subject = "Java contract", Body = "Are you free?" };
        }

        public static HistoryModel EmptyHistory(Application application)
        {
            // Also sets the shared instance, so view models reading HistoryModel.Instance see this
            // history. It is cleared because storage outlives each test.
            var history = HistoryModel.Instance = new HistoryModel(application);
            history.Clear();
            return history;
        }

        /// <summary>
        /// What Outlook shows the user (printed by the stand-in) while the action runs.
        /// </summary>
        public static string Shown(Action action)
        {
            var console = Console.Out;
            var shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so a failing action does not leave later output captured.
                Console.SetOut(console);
            }
            return shown.ToString();
        }
    }
}
