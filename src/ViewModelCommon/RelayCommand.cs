using System;
using System.Windows.Input;

namespace Ixtelin.Welbevia.ViewModelCommon
{
    /// <summary>
    /// Command that runs an action, enabled while the optional predicate allows it.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region "Veriables"

        private readonly Action<object> execute;

        private readonly Predicate<object> canExecute;

        #endregion

        #region "Constructor"

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion

        #region "ICommand"

        /// <summary>
        /// WPF asks again whether the command can run whenever the command manager suggests it,
        /// for example after the selection changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        #endregion
    }
}
