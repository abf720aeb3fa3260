using System;
using System.Windows.Input;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// 把命令转给委托执行
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> m_Execute;

        /// <summary>
        /// A null delegate is accepted here and only fails when Execute is called.
        /// </summary>
        public RelayCommand(Action<object> execute)
        {
            m_Execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Always true, so bound controls are never disabled by this command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            m_Execute(parameter);
        }
    }
}
