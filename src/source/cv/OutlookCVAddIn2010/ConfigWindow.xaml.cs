/*
 * Code-behind for the configuration window; its two-argument handler closes the window through the
 * inherited parameterless Close, which overload resolution cannot route back into the handler
 * itself.
 */
namespace OutlookCVAddIn2010
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for ConfigWindow.xaml
    /// </summary>
    public partial class ConfigWindow
    {
        public ConfigWindow()
        {
            InitializeComponent();
        }

        private void Close(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
