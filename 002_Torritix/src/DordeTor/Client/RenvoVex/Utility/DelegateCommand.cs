using Torritix.Services.DordeTor.Logger;
using System;
using System.Windows.Input;

namespace Torritix.DordeTor.Client.RenvoVex.Utility
{
    /// <summary>
    /// ICommand adapter for WPF bindings. Exceptions thrown by the execute delegate are logged and
    /// never reach the UI.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(DelegateCommand), InstallerConstants.InstallerLoggerPath);

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand"/> class.
        /// </summary>
        /// <param name="execute">Defines the Execute method.</param>
        /// <param name="canExecute">Defines the CanExecute method.</param>
        public DelegateCommand(Action<Object> execute, Predicate<Object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Define as an internal variable.
        /// </summary>
        internal readonly Predicate<Object> _canExecute;

        /// <summary>
        /// Define as a private variable.
        /// </summary>
        private readonly Action<Object> _execute;

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Hooks into CommandManager.RequerySuggested, so WPF asks CanExecute again on its own
            // input events without an explicit raise.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// set the CanExecute method.
        /// </summary>
        /// <param name="parameter">Defines the state of the object.</param>
        /// <returns>Defines whether the method can be executed or not.</returns>
        public bool CanExecute(Object parameter)
        {
            // A null predicate means the command can always run.
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Executes the action associated with the command.
        /// </summary>
        /// <param name="parameter">Defines the state of the object.</param>
        public void Execute(Object parameter)
        {
            try
            {
                // A null execute delegate throws a NullReferenceException here, and that is logged
                // like any other failure.
                _execute(parameter);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured in DelegateCommand.Execute :" + ex.Message);
            }
        }
    }
}
