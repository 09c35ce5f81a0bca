/*
 * Code-behind for the export window: it subscribes to the view model's Close event so the view
 * model can close the window, and the handler calls the inherited parameterless Close rather than
 * itself.
 */
namespace OutlookCVAddIn2010
{
    using System;
    using System.Windows;

    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public partial class ExportWindow
    {
        public ExportWindow(ExportViewModel exportVM)
        {
            InitializeComponent();
            exportVM.Close += Close;
        }

        private void Close(object sender, EventArgs e)
        {
            Close();
        }
    }
}
