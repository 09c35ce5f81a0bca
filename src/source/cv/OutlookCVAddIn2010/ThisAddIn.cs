namespace OutlookCVAddIn2010
{
    using Microsoft.Office.Core;

    public partial class ThisAddIn
    {
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // Set at startup so the windows, and the tests, find a history bound to this Outlook
            // application.
            HistoryModel.Instance = new HistoryModel(this.Application);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            // nothing to release: the history and the settings are written as they change
        }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            // Every onLoad and onAction name in this ribbon's XML must be a public method of
            // Ribbon1.
            return new Ribbon1();
        }
    }
}
