// Stand-in for the VSTO runtime's Outlook add-in base class: it raises Startup when the add-in's
// initialisation ends, Shutdown when the host unloads it, and hands the add-in's ribbon to the host.
namespace Microsoft.Office.Tools.Outlook
{
    using System;
    using System.ComponentModel;
    using Microsoft.Office.Core;

    public abstract class OutlookAddInBase : ISupportInitialize
    {
        public event EventHandler Startup;

        public event EventHandler Shutdown;

        /// <summary>
        /// How the host asks the add-in for its ribbon.
        /// </summary>
        public IRibbonExtensibility RequestRibbon()
        {
            return this.CreateRibbonExtensibilityObject();
        }

        /// <summary>
        /// How the host unloads the add-in.
        /// </summary>
        public void Unload()
        {
            this.Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            this.Startup?.Invoke(this, EventArgs.Empty);
        }
    }
}
