/*
 * Backs the export window with three commands on the shared HistoryModel instance: export to
 * FileName, purge with Days, or clear. Each command runs its action and then raises Close, so a
 * window subscribed to Close shuts itself once the work is done.
 */
namespace OutlookCVAddIn2010
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Exports, purges or clears the agents' history; each action, once done, closes the window.
    /// </summary>
    public class ExportViewModel
    {
        public ExportViewModel()
        {
            // FileName is read when the command executes, not when it is built, so it must be set
            // before Execute. Export is offered only while the history reports something to
            // export.
            this.ExportCommand = new Command(this, () => HistoryModel.Instance.ExportAvailable, () => HistoryModel.Instance.ToXml().Save(this.FileName));
            // Days is also read at execution time; the test uses 30 to keep a one-day-old entry
            // and drop a forty-day-old one.
            this.PurgeCommand = new Command(this, () => true, () => HistoryModel.Instance.Purge(this.Days));
            this.ClearCommand = new Command(this, () => true, () => HistoryModel.Instance.Clear());
        }

        public event EventHandler Close;

        public string FileName { get; set; }

        public int Days { get; set; }

        public ICommand ExportCommand { get; private set; }

        public ICommand PurgeCommand { get; private set; }

        public ICommand ClearCommand { get; private set; }

        private class Command : ICommand
        {
            private readonly ExportViewModel owner;
            private readonly Func<bool> canExecute;
            private readonly Action execute;

            public Command(ExportViewModel owner, Func<bool> canExecute, Action execute)
            {
                this.owner = owner;
                this.canExecute = canExecute;
                this.execute = execute;
            }

            // what a command can do does not change while the window is open
            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return this.canExecute();
            }

            public void Execute(object parameter)
            {
                this.execute();
                // Close is raised only after the action returns, so a throwing action leaves the
                // window open. With no subscriber, nothing is raised.
                this.owner.Close?.Invoke(this.owner, EventArgs.Empty);
            }
        }
    }
}
