/*
 * Entry point that builds App and runs its WPF dispatcher loop on an STA thread.
 */
using System;

namespace CustomerTradingSystem
{
    /// <summary>
    /// 更新器入口：App没有App.xaml，由此运行。
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
