/*
 * Shows a gray placeholder as the TextBox's own text while it is empty and unfocused.
 * ShowWatermark runs on load, on losing focus and when Watermark changes. It pushes any pending
 * binding value to the source, saves and clears the Text binding, then writes the watermark as
 * real text. HideWatermark runs on focus and on every text change; it restores the foreground,
 * blanks the text if it still equals the watermark, and reapplies the saved binding. The
 * _isWatermarked flag makes HideWatermark act only while the watermark is showing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary> 
    /// 带水印功能的TextBox
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        private bool _isWatermarked;
        private Binding _textBinding;

        /// <summary>
        /// 默认字体颜色
        /// </summary>
        protected new Brush Foreground
        {
            get
            {
                return base.Foreground;
            }
            set
            {
                base.Foreground = value;
            }
        }

        /// <summary>
        /// 水印字体
        /// </summary>
        public string Watermark
        {
            get
            {
                return (string)GetValue(WatermarkProperty);
            }
            set
            {
                SetValue(WatermarkProperty, value);
            }
        }

        /// <summary>
        /// 水印
        /// </summary>
        public static DependencyProperty WatermarkProperty =
             DependencyProperty.Register("Watermark", typeof(string), typeof(WatermarkTextBox), new PropertyMetadata(OnWatermarkChanged));

        /// <summary>
        /// 构造
        /// </summary>
        public WatermarkTextBox()
        {
            Loaded += (s,ea)=>ShowWatermark();
        }

        /// <summary>
        /// 获得焦点时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            HideWatermark();
        }
        /// <summary>
        /// 失去焦点时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ShowWatermark();
        }
        /// <summary>
        /// 文本框文本发生改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            HideWatermark();
        }
        /// <summary>
        /// 水印发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private static void OnWatermarkChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            WatermarkTextBox watermarkTextBox = sender as WatermarkTextBox;
            if (watermarkTextBox != null)
            {
                watermarkTextBox.ShowWatermark();
                return;
            }
            return;
        }
        /// <summary>
        /// 展示水印
        /// </summary>
        private void ShowWatermark()
        {
            if (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Watermark))
            {
                _textBinding = BindingOperations.GetBinding(this, TextProperty);
                BindingExpression textExpression = BindingOperations.GetBindingExpression(this, TextProperty);
                // A pending edit, here the emptied text, reaches the source before the binding is
                // removed, and removing it keeps the watermark text from being written to the
                // source.
                if (textExpression != null && textExpression.IsDirty)
                {
                    textExpression.UpdateSource();
                }
                BindingOperations.ClearBinding(this, TextProperty);
                Foreground = new SolidColorBrush(Colors.Gray);
                Text = Watermark;
                // Set only after Text is written: that assignment raises OnTextChanged and
                // HideWatermark, which with the flag still false does nothing instead of removing
                // the watermark just shown.
                _isWatermarked = true;
            }
        }
        /// <summary>
        /// 隐藏水印
        /// </summary>
        private void HideWatermark()
        {
            if (_isWatermarked)
            {
                // Cleared first so the Text change below, which calls HideWatermark again through
                // OnTextChanged, is ignored.
                _isWatermarked = false;
                // Dropping the local gray brush lets the styled or inherited foreground apply
                // again.
                this.ClearValue(Control.ForegroundProperty);
                // On focus the text still equals the watermark and is blanked; after a typed
                // change the new text differs and is kept.
                if (Text == Watermark)
                {
                    Text = "";
                }
                if (_textBinding != null)
                {
                    // Reattaching the saved binding pushes the source value back into Text.
                    SetBinding(TextProperty, _textBinding);
                }
            }
        }
    }
}
