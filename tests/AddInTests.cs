/*
 * Checks the add-in's wiring as a host meets it. Constructing the add-in sets Globals and the
 * history, every callback named in the ribbon XML exists on Ribbon1, and Delete removes the
 * selected mail from the inbox.
 */
namespace OutlookCVAddIn2010.Tests
{
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.Office.Interop.Outlook;
    using Xunit;

    public class AddInTests
    {
        [Fact]
        public void StartSetsGlobalsAndHistory()
        {
            // Cleared first, so the assertion shows that constructing the add-in set it, not an
            // earlier test.
            HistoryModel.Instance = null;

            // The assertions require that construction alone runs Startup, which creates the
            // HistoryModel.
            var addIn = new ThisAddIn(new Application());

            Assert.Same(addIn, Globals.ThisAddIn);
            Assert.NotNull(HistoryModel.Instance);
        }

        [Fact]
        public void EveryRibbonCallbackIsAPublicMethodOfRibbon1()
        {
            var ribbon = new ThisAddIn(new Application()).RequestRibbon();
            var customUI = XDocument.Parse(ribbon.GetCustomUI("Microsoft.Outlook.Explorer"));

            var callbacks = customUI.Descendants().Attributes()
                .Where(a => a.Name == "onLoad" || a.Name == "onAction").Select(a => a.Value).ToList();

            // The sequence is compared in order, so reordering or adding callbacks in the ribbon
            // XML fails here.
            Assert.Equal(new[] { "Ribbon_Load", "SendClick", "DeleteClick", "ConfigClick", "ExportClick", "AboutClick" }, callbacks);
            // The example host invokes callbacks by name with GetMethod, which finds only public
            // methods. A private or renamed callback would fail only at run time.
            Assert.All(callbacks, name => Assert.NotNull(typeof(Ribbon1).GetMethod(name)));
        }

        [Fact]
        public void DeleteRemovesTheSelectedEmail()
        {
            var application = new Application();
            var inbox = application.ActiveExplorer().Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items;
            var mail = Host.AgentMail();
            inbox.Add(mail);
            application.ActiveExplorer().Selection = new Selection(mail);
            var ribbon = (Ribbon1)new ThisAddIn(application).RequestRibbon();

            // A null control is passed, so DeleteClick must act on the explorer's selection and
            // not on the control.
            ribbon.DeleteClick(null);

            Assert.Empty(inbox);
        }
    }
}
