using System.ComponentModel;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// 视图模型基类
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性已改变
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local keeps a handler removed on another thread from nulling the event
            // between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
