/*
 * Base view model that gives every window the same five window commands (minimize, maximize,
 * restore, close, OK) and a factory for ad-hoc delegate commands. Each command property builds its
 * ViewModelCommand on first read, caches it in its own field, and runs a virtual handler. Each
 * handler raises a Livet WindowActionMessage through this view model's Messenger, and the view
 * carries out the window action. Close and OK both close the window but send different message
 * keys, "cancel" and "ok". Commands made by CreateCommand have their enabled state re-queried
 * through WPF's CommandManager.
 */
using System;
using System.Windows.Input;
using Livet;
using Livet.Commands;
using Livet.Messaging.Windows;

namespace DralaRia.ViewModels
{
    class ViewModelBase : ViewModel
    {
        #region ウィンドウ用コマンド

        /// <summary>
        /// Wraps the delegates in a private _DelegateCommand. Leaving canExecute null keeps the
        /// command always enabled, and a null command throws ArgumentNullException when the object
        /// is built.
        /// </summary>
        protected ICommand CreateCommand(Action<object> command, Func<object, bool> canExecute = null)
        {
            return new _DelegateCommand(command, canExecute);
        }

        /// <summary>
        /// 最小化ウィンドウコマンド変数
        /// </summary>
        private ViewModelCommand m_minimizeWindowCostomCommand;

        /// <summary>
        /// 最小化ウィンドウコマンドプロパティ
        /// </summary>
        /// <returns></returns>
        public ViewModelCommand MinimizeWindowCostomCommand
        {
            get
            {
                // Built on first read and cached, so later reads and every binding get this same
                // command instance.
                if (this.m_minimizeWindowCostomCommand == null)
                {
                    this.m_minimizeWindowCostomCommand = new ViewModelCommand(this.Minimize);
                }
                return this.m_minimizeWindowCostomCommand;
            }
        }

        /// <summary>
        /// 最小化ウィンドウコマンド
        /// </summary>
        protected virtual void Minimize()
        {
            // Asks the view to minimize the window. The second argument is the message key, which
            // a view-side listener must match for anything to happen.
            this.Messenger.Raise(new WindowActionMessage(WindowAction.Minimize, "minimize"));
        }

        /// <summary>
        /// 最大化ウィンドウコマンド変数
        /// </summary>
        private ViewModelCommand m_maximizeWindowCostomCommand;

        /// <summary>
        /// 最大化ウィンドウコマンドプロパティ
        /// </summary>
        /// <returns></returns>
        public ViewModelCommand MaximizeWindowCostomCommand
        {
            get
            {
                if (this.m_maximizeWindowCostomCommand == null)
                {
                    this.m_maximizeWindowCostomCommand = new ViewModelCommand(this.Maximize);
                }
                return this.m_maximizeWindowCostomCommand;
            }
        }

        /// <summary>
        /// 最大化ウィンドウコマンド
        /// </summary>
        protected virtual void Maximize()
        {
            // Same pattern as Minimize, with the Maximize action and the "maximize" key.
            this.Messenger.Raise(new WindowActionMessage(WindowAction.Maximize, "maximize"));
        }

        /// <summary>
        /// 標準ウィンドウにするコマンド変数
        /// </summary>
        private ViewModelCommand m_restoreWindowCostomCommand;


        /// <summary>
        /// 標準ウィンドウコマンドプロパティ
        /// </summary>
        /// <returns></returns>
        public ViewModelCommand RestoreWindowCostomCommand
        {
            get
            {
                if (this.m_restoreWindowCostomCommand == null)
                {
                    this.m_restoreWindowCostomCommand = new ViewModelCommand(this.Restore);
                }
                return this.m_restoreWindowCostomCommand;
            }
        }


        /// <summary>
        /// 標準ウィンドウコマンド
        /// </summary>
        protected virtual void Restore()
        {
            // Restoring maps to WindowAction.Normal, so the window goes back to its normal size
            // from either the minimized or the maximized state.
            this.Messenger.Raise(new WindowActionMessage(WindowAction.Normal, "normal"));
        }

        /// <summary>
        /// ウィンドウを閉じるコマンド変数
        /// </summary>
        private ViewModelCommand m_closeWindowCostomCommand;

        /// <summary>
        /// ウィンドウを閉じるコマンドプロパティ
        /// </summary>
        /// <returns></returns>
        public ViewModelCommand CloseWindowCostomCommand
        {
            get
            {
                if (this.m_closeWindowCostomCommand == null)
                {
                    this.m_closeWindowCostomCommand = new ViewModelCommand(this.Close);
                }
                return this.m_closeWindowCostomCommand;
            }
        }

        /// <summary>
        /// ウィンドウを閉じるコマンド
        /// </summary>
        protected virtual void Close()
        {
            // Closes the window with the "cancel" key. OK closes the same way, so only the key
            // tells the view which of the two closed it.
            this.Messenger.Raise(new WindowActionMessage(WindowAction.Close, "cancel"));
        }

        /// <summary>
        /// OKで閉じるコマンド変数
        /// </summary>
        private ViewModelCommand m_okWindowCostomCommand;

        /// <summary>
        /// OKで閉じるコマンドプロパティ
        /// </summary>
        /// <returns></returns>
        public ViewModelCommand OKWindowCostomCommand
        {
            get
            {
                if (this.m_okWindowCostomCommand == null)
                {
                    this.m_okWindowCostomCommand = new ViewModelCommand(this.OK);
                }
                return this.m_okWindowCostomCommand;
            }
        }

        /// <summary>
        /// OKで閉じるコマンド
        /// </summary>
        protected virtual void OK()
        {
            // Same Close action as Close(), but sends the "ok" key.
            this.Messenger.Raise(new WindowActionMessage(WindowAction.Close, "ok"));
        }
        #endregion

        /// <summary>
        /// 汎用コマンドクラス
        /// </summary>
        private class _DelegateCommand : ICommand
        {
            /// <summary>
            /// Action run on Execute, never null because the constructor rejects null.
            /// </summary>
            private Action<object> _Command;
            /// <summary>
            /// Optional enabling test. A null value here means the command is always enabled.
            /// </summary>
            private Func<object, bool> _CanExecute;

            public _DelegateCommand(Action<object> command, Func<object, bool> canExecute = null)
            {
                if (command == null)
                {
                    throw new ArgumentNullException();
                }
                _Command = command;
                _CanExecute = canExecute;
            }

            void ICommand.Execute(object parameter)
            {
                _Command(parameter);
            }

            bool ICommand.CanExecute(object parameter)
            {
                // The null check runs first, so a command built without a canExecute delegate
                // reports true for any parameter.
                return _CanExecute == null || _CanExecute(parameter);
            }

            event EventHandler ICommand.CanExecuteChanged
            {
                // The command never raises this event itself. Handlers are passed on to
                // CommandManager.RequerySuggested, so WPF re-asks CanExecute only when it suggests
                // a requery, for example after input or focus changes.
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }
        }
    }
}
