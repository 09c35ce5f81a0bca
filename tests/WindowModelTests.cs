/*
 * Tests the window models against the settings and history stores. Config changes are read back
 * through a fresh CVModel and through a reply. The export, purge and clear commands run on a
 * history seeded either through HistoryModel or by writing entries straight into storage. The
 * About model's storage check is asserted last.
 */
namespace OutlookCVAddIn2010.Tests
{
    using System;
    using System.IO;
    using System.Xml.Linq;
    using Microsoft.Office.Interop.Outlook;
    using Xunit;

    public class WindowModelTests
    {
        [Fact]
        public void ConfigChangesAreSavedAndUsedByTheNextReply()
        {
            var config = new ConfigViewModel();
            // Read before any change, so the finally block can restore the previous settings.
            var before = new CVModel();
            try
            {
                config.Salutation = "Dear";
                config.Message = "I am free from March.";
                // A temporary file, because the reply below attaches this path and a missing file
                // would throw.
                config.PathToCV = Path.GetTempFileName();

                // A new CVModel rather than the shared instance, so the assertions show the values
                // reached the saved settings.
                var saved = new CVModel();
                Assert.Equal("Dear", saved.Salutation);
                Assert.Equal("I am free from March.", saved.Message);
                Assert.Equal(config.PathToCV, saved.PathToCV);
                var shown = Host.Shown(() => new SendViewModel().ShowReply(Host.AgentMail()));
                Assert.Contains("Dear Jane,\n\nI am free from March.", shown);
            }
            finally
            {
                // the registry is the user's own: leave it as it was
                config.Salutation = before.Salutation;
                config.Message = before.Message;
                // Each restore goes through a setter, so it saves again.
                config.PathToCV = before.PathToCV;
            }
        }

        [Fact]
        public void ExportWritesTheAgentsHistoryAndCloses()
        {
            var history = Host.EmptyHistory(new Application());
            history.CheckFirstUse();
            history.CheckLastUse(Host.Agent);
            // FileName is set before Execute because export reads it only at execution.
            var export = new ExportViewModel { FileName = Path.GetTempFileName() };
            var closed = false;
            export.Close += (sender, e) => closed = true;

            Assert.True(export.ExportCommand.CanExecute(null));
            export.ExportCommand.Execute(null);

            Assert.True(closed);
            var agent = XElement.Load(export.FileName).Element("agent");
            Assert.Equal(Host.Agent, agent.Attribute("name").Value);
            // The agent's mail has no reply yet, so its replied attribute is N.
            Assert.Equal("N", agent.Element("email").Attribute("replied").Value);
        }

        [Fact]
        public void PurgeKeepsRecentEmailsAndDropsOldOnes()
        {
            var history = Host.EmptyHistory(new Application());
            var storage = IsolatedStorageSettings.ApplicationSettings;
            // Entries are written here as sortable timestamps, each followed by a Y or N reply
            // flag, with an agent's entries separated by commas.
            var recent = DateTime.Now.AddDays(-1).ToString("s");
            var old = DateTime.Now.AddDays(-40).ToString("s");
            storage["old@agency.example"] = old + "Y";
            storage[Host.Agent] = recent + "N," + old + "Y";

            // With Days set to 30, the one-day-old entry stays and both forty-day-old entries go.
            // The other agent, left with no entries, disappears.
            new ExportViewModel { Days = 30 }.PurgeCommand.Execute(null);

            Assert.False(history.Contains("old@agency.example"));
            Assert.Equal(recent + "N", storage[Host.Agent]);
        }

        [Fact]
        public void ClearEmptiesTheHistoryAndLeavesNothingToExport()
        {
            var history = Host.EmptyHistory(new Application());
            history.CheckFirstUse();
            history.CheckLastUse(Host.Agent);
            var export = new ExportViewModel();

            export.ClearCommand.Execute(null);

            Assert.False(history.Contains(Host.Agent));
            // After Clear there is nothing to export, so the export command reports it cannot
            // execute.
            Assert.False(export.ExportCommand.CanExecute(null));
        }

        [Fact]
        public void AboutReportsIsolatedStorageOk()
        {
            Assert.Equal("Ok", new AboutViewModel().IsolatedOk);
        }
    }
}
