/*
 * Holds the current QuotaViewNames value and raises a CurrentView change notification on every
 * set, even for the same value, so a bound view can switch. It keeps no other state, and
 * DisposeViewModel has nothing to release.
 */
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.QuotaShell.ViewModels.ViewModels
{
    public class Win32ViewModel:ViewModelBase
    {
        private QuotaViewNames m_CurrentView;

        public Win32ViewModel()
        { 
        }

        public QuotaViewNames CurrentView
        {
            get
            {
                return m_CurrentView;
            }
            set
            {
                m_CurrentView = value;
                base.OnPropertyChanged("CurrentView");
            }
        }

        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[Win32ViewModel] " + msg);
        }


        public void DisposeViewModel()
        {

        }
    }

}
