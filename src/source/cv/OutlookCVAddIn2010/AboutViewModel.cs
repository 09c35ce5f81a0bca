/*
 * Reports isolated storage status for the About window: "Ok" when the store opened, otherwise the
 * error message recorded when opening it failed.
 */
namespace OutlookCVAddIn2010
{
    using System.Windows;

    public class AboutViewModel
    {

        public string IsolatedOk 
        {
            get 
            {
                return IsolatedStorageSettings.Initialised ? "Ok" : IsolatedStorageSettings.Error;
            }
        }
    }
}
