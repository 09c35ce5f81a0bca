/*
 * Outlook ribbon callbacks for the add-in. GetCustomUI supplies the ribbon XML embedded in the
 * assembly, and each button callback opens a window bound to one of the static view models, so
 * their state is shared by every Ribbon1 instance and kept between openings. Sending a reply also
 * feeds HistoryModel through CheckUsageDates, which may show a popup for recipients already
 * recorded.
 */
namespace OutlookCVAddIn2010
{
    using System;
    using System.Reflection;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Outlook;

    [System.Runtime.InteropServices.ComVisible(true)]
    public class Ribbon1 : IRibbonExtensibility
    {
        private static SendViewModel sendVM = new SendViewModel();
        private static ConfigViewModel configVM = new ConfigViewModel();
        private static AboutViewModel aboutVM = new AboutViewModel();
        private static PopupViewModel popupVM = new PopupViewModel();
        private static ExportViewModel exportVM = new ExportViewModel();

        private IRibbonUI ribbon;

        public Ribbon1()
        {
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// The same embedded XML is returned for every ribbonID, or null if the resource is absent.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            return GetResourceText("OutlookCVAddIn2010.Ribbon1.xml");
        }

        #endregion

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;
        }

        public void SendClick(IRibbonControl control)
        {
            try
            {
                // Outlook selections are 1-based, so selection[1] is the first selected item.
                Selection selection = Globals.ThisAddIn.Application.ActiveExplorer().Selection;

                if (selection.Count == 0)
                {
                    MessageBox.Show("Please select an email to reply to");
                }
                else
                {
                    // ShowReply returns the recipient, which is then recorded in the history.
                    var recipient = sendVM.ShowReply(selection[1] as MailItem);
                    CheckUsageDates(recipient);
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        public void ConfigClick(IRibbonControl control)
        {
            var window = new ConfigWindow {DataContext = configVM};
            window.ShowDialog();
        }

        public void ExportClick(IRibbonControl control)
        {
            var window = new ExportWindow(exportVM) {DataContext = exportVM};
            window.ShowDialog();
        }

        public void AboutClick(IRibbonControl control)
        {
            var window = new AboutWindow {DataContext = aboutVM};
            window.ShowDialog();
        }
    
        /// <summary>
        /// Deletes the current message 
        /// </summary>
        public void DeleteClick(IRibbonControl control)
        {
            try
            {
                Selection selection = Globals.ThisAddIn.Application.ActiveExplorer().Selection;

                if (selection.Count == 0)
                {
                    MessageBox.Show("Please select an email to delete");
                }
                else
                {
                    // A selected item that is not a MailItem gives null here, and the resulting
                    // exception is reported by the catch below.
                    MailItem mailItem = selection[1] as MailItem;
                    mailItem.Delete();

                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region Helpers

        /// <summary>
        /// Matches manifest resource names ignoring case and returns the whole text of the first
        /// match, or null when none matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing when isolated storage is unavailable, and relies on HistoryModel.Instance
        /// having been assigned. Contains is tested before CheckLastUse records this send, so the
        /// popup only appears for recipients recorded on an earlier send.
        /// </summary>
        private void CheckUsageDates(string recipient)
        {
            if (HistoryModel.Available)
            {
                var history = HistoryModel.Instance;

                if (history.Contains(recipient))
                {
                    // show the window
                    var window = new PopupWindow();
                    popupVM.Recipient = recipient;
                    window.DataContext = popupVM;
                    window.Show();



                }
                history.CheckFirstUse();
                history.CheckLastUse(recipient);
            }

        }

        #endregion
        
    }


}
