/*
 * Adapts a pair of delegates to WPF's ICommand: Execute and CanExecute forward to them, and change
 * notification is left to CommandManager.
 */
using System;
using System.Windows.Input;

namespace Lmadmin.BA
{
    /// <summary>
    /// A command over an action and a predicate; WPF asks CanExecute again whenever the
    /// CommandManager requeries.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        /// <summary>
        /// canExecute may be null, but execute is invoked directly, so it needs a value.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Subscribers go to CommandManager.RequerySuggested, so InvalidateRequerySuggested
            // refreshes every control bound to one of these commands.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate leaves the command always enabled.
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
