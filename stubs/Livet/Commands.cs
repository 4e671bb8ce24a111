// Stand-in for Livet's ViewModelCommand (Livet is not served by the package registry): only what
// DralaRia calls, written from its callers.
using System;
using System.Windows.Input;

namespace Livet.Commands
{
    /// <summary>
    /// A command, always executable, that runs the action it was made with.
    /// </summary>
    public class ViewModelCommand : ICommand
    {
        private readonly Action m_execute;

        public ViewModelCommand(Action execute)
        {
            m_execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // Never raised: the command is always executable.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            m_execute();
        }
    }
}
