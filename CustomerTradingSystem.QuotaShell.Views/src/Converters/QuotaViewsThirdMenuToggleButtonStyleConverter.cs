/*
 * Picks a toggle-button Style for third-level menu items from the application resources. It
 * chooses the simulation (blue) style when GlobalValues.IsSimulationInterface is set and the
 * normal (red) style otherwise. The bound value, target type and parameter are ignored, so the
 * result depends only on that global flag at the moment of conversion.
 */
using System;
using System.Windows;
using System.Windows.Data;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.QuotaShell.Views.Converters
{
    /// <summary>
    /// 得到三级列表资源样式的转换器。
    /// </summary>
    public class QuotaViewsThirdMenuToggleButtonStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A later change of the flag alone does not restyle buttons already converted; only a
            // fresh evaluation of the binding picks it up.
            if (GlobalValues.IsSimulationInterface)//如果是模拟界面。
            {
                return Application.Current.Resources["SimThirdMenuToggleButton"] as Style;//蓝色Style。
            }

            return Application.Current.Resources["ThirdMenuToggleButton"] as Style;//红色Style。
        }

        /// <summary>
        /// 由于binding mode是OneTime，所以这个方法永远不会被调用
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
