// Stand-in for the Office ribbon interfaces (Microsoft.Office.Core), which Office itself supplies
// to an add-in; only what this add-in uses. The host (here example/) implements IRibbonUI and IRibbonControl.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string ribbonID);
    }

    public interface IRibbonUI
    {
    }

    /// <summary>
    /// Empty here; Office's IRibbonControl has Id, Context and Tag.
    /// </summary>
    public interface IRibbonControl
    {
    }
}
