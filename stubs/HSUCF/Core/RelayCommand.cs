// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Windows.Input;

namespace HSUCF.WPF.Core
{
    public class RelayCommand : ICommand
    {
        private readonly System.Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(System.Action execute) : this(execute, null) { }

        public RelayCommand(System.Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public void Execute(object parameter) => _execute();
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly System.Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(System.Action<T> execute) : this(execute, null) { }

        public RelayCommand(System.Action<T> execute, Predicate<T> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(Cast(parameter));

        public void Execute(object parameter) => _execute(Cast(parameter));

        private static T Cast(object parameter) => parameter is T typed ? typed : default(T);
    }
}
