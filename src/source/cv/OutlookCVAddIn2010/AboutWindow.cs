/*
 * Builds the About window entirely in code. It holds one text block whose text is bound to
 * IsolatedOk on whatever DataContext the caller assigns, shown as "Isolated storage: ...", and the
 * window sizes itself to fit that text.
 */
namespace OutlookCVAddIn2010
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public class AboutWindow : Window
    {
        public AboutWindow()
        {
            this.Title = "About OutlookCVAddIn2010";
            this.SizeToContent = SizeToContent.WidthAndHeight;
            var status = new TextBlock { Margin = new Thickness(10) };
            status.SetBinding(TextBlock.TextProperty, new Binding("IsolatedOk") { StringFormat = "Isolated storage: {0}" });
            this.Content = status;
        }
    }
}
