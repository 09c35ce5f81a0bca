namespace OutlookCVAddIn2010
{
    partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        /// <summary>
        /// The VSTO runtime creates the add-in with the Outlook it is loaded into.
        /// </summary>
        public ThisAddIn(Microsoft.Office.Interop.Outlook.Application application)
        {
            this.Application = application;
            Globals.ThisAddIn = this;
            this.InternalStartup();
        }

        public Microsoft.Office.Interop.Outlook.Application Application { get; private set; }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(this.ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(this.ThisAddIn_Shutdown);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }

    public static class Globals
    {
        public static ThisAddIn ThisAddIn { get; internal set; }
    }
}
