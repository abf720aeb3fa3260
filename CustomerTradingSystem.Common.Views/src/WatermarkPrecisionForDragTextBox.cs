using CustomerTradingSystem.Common.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace CustomerTradingSystem.Common.Views.Views
{


    /// <summary>
    ///  <see cref="TextBox"/> has a watermark, and is a floating-point input box with precision control.
    /// </summary>
    public class WatermarkPrecisionForDragTextBox : TextBox
    {

        /// <summary>
        ///  Watermark properties.
        ///  <para>
        ///  Property is static because it is attached to any instance of type <see cref="WatermarkPrecisionForDragTextBox"/>.
        ///  </para>
        ///  <para>
        ///   `Register` used for registering this dependent property.
        ///  </para>
        /// </summary>
        public static DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark",
                                (typeof(string)),
                                (typeof(WatermarkPrecisionForDragTextBox)),
                                new PropertyMetadata(new PropertyChangedCallback(OnWatermarkChanged)));

        /// <summary>
        /// Watermark retrieval or setting.
        /// <para>
        ///  Store the dependency property for the watermark text.
        /// This means that the `(WatermarkPrecisionForDragTextBox)` instance doesn't have to store data for the
        /// `Watermark` property, but relies on a common dependency mechanism.
        /// </para>
        /// <para>
        ///  In further analysis, the `Watermark` is also not stored in this way. What is really stored is a dependency
        /// property.
        /// </para>
        /// </summary>
        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        /// <summary>
        /// Precision accounting
        /// </summary>
        public static DependencyProperty PrecisionProperty = DependencyProperty.Register("Precision",
        (typeof(int)), typeof(WatermarkPrecisionForDragTextBox),
        new PropertyMetadata(new PropertyChangedCallback(OnPrecisionChanged)));


        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }




        /// <summary>
        ///  Record the text binding
        /// </summary>
        private Binding _textBinding = null;
        /// <summary>
        ///   When this textbox contains a watermark, the textbox's data needs to be bound to the watermark.
        ///  Initialize it to be false.
        /// </summary>
        private bool _isWatermarked = false;



        /// <summary>
        /// This hides the base Foreground from outside callers, so only this class sets the hint
        /// colour directly.
        /// </summary>
        protected new Brush Foreground
        {
            get { return base.Foreground; }
            set { base.Foreground = value; }
        }

        /// <summary>
        ///  <see cref="WatermarkPrecisionForDragTextBox"/> read-only property.
        /// </summary>
        public bool IsWatermarked { get { return _isWatermarked; } }



        /// <summary>
        /// The constructor also registers a `Loaded` event processor. This event will display
        /// watermarked (when there is no text) (hide if there is text). Why can't the watermarked text display?
        /// That's because the current class does not provide control over the `OnApplyTemplate()` method.
        /// I haven't been able to figure out this method yet. This way, I can only use the workaround of registering
        /// the `Load` event and customizing how watermarked text is displayed or hidden in the event handler.
        /// </summary>
        public WatermarkPrecisionForDragTextBox() : base()
        {
            // When the control is initially loaded, it should be whether or not the watermarked
            // text should be displayed, whether or not the two-bit text should be retained
            Loaded += (s, ea) =>
            {
                // Showing the hint comes first so an empty box gets its hint before any
                // reformatting is attempted on the loaded text.
                ShowWatermark();
                ChangeText();
            };
        }


        /// <summary>
        ///  When the textbox gets focus this will hide the watermark
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            HideWatermark();
        }

        /// <summary>
        ///  When the textbox is out of focus, this displays
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            // Losing focus restores the hint for an empty box and then reformats whatever number
            // the user left.
            ShowWatermark();
            ChangeText();
        }


        /// <summary>
        /// If the user is watching for output without any interaction,
        /// this method automatically hides the watermark when the output is
        /// complete to prevent them from reading the hint and mistaking it for
        /// already completed input.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Hides on text change, so that when user has typed text in the textbox
            // he wont get confused and think the watermark has not been removed
            HideWatermark();
        }


        /// <summary>
        /// Called when `Watermark` has changed. The method registers a property change handling function
        /// that requires that it be static. This also causes both property change events to be static.
        /// It also allows all events that register the `OnWatermarkChanged` event to have the same callback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        static void OnWatermarkChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            // Only instances of this type are processed.
            WatermarkPrecisionForDragTextBox control = sender as WatermarkPrecisionForDragTextBox;
            // Callbacks raised for other DependencyObject types are ignored.
            if (control == null) return;

            // When the property value changes, should display whether or not it is watermarked
            // This makes sure that the watermarked text can appear
            control.ShowWatermark();
        }

        /// <summary>
        /// A change in Precision reformats the current text immediately rather than waiting for the
        /// next focus loss.
        /// </summary>
        static void OnPrecisionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ea)
        {
            // Only instances of this type are processed.
            WatermarkPrecisionForDragTextBox control = sender as WatermarkPrecisionForDragTextBox;
            if (control == null) return;

            // When the attribute value changes, processed it into the correct precision
            control.ChangeText();
        }

        /// <summary>
        /// Show watermarked area
        /// </summary>
        public void ShowWatermark()
        {
            bool isShow = true;
            // A Tag whose text is not empty turns the hint off entirely, even when Text and
            // Watermark would otherwise show it.
            if (Tag != null && !string.IsNullOrEmpty(Tag.ToString()))
                isShow = false;
            // The hint appears only when the box is empty and a non-empty Watermark is set.
            // Otherwise nothing changes, including the binding.
            if (isShow && string.IsNullOrEmpty(Text) &&
               !string.IsNullOrEmpty(Watermark))
            {
                // The existing Text binding is saved and then removed so that writing the hint
                // text below does not push it into the bound source. HideWatermark puts the saved
                // binding back.
                _textBinding = BindingOperations.GetBinding(this, TextProperty);
                BindingOperations.ClearBinding(this, TextProperty);
                Foreground = new SolidColorBrush(Colors.Gray);
                // Text is set before the flag is raised on purpose. Setting Text triggers
                // OnTextChanged, which calls HideWatermark. With the flag still false, that call
                // does nothing and the hint stays visible.
                Text = Watermark;
                _isWatermarked = true;
            }
        }
        private void HideWatermark()
        {
            if (_isWatermarked)
            {
                // The flag is cleared before Text is emptied. Emptying Text re-enters this method
                // through OnTextChanged, and the false flag makes that nested call return at once.
                _isWatermarked = false;
                // ClearValue drops the local grey brush so the foreground from style or
                // inheritance applies again, rather than forcing a fixed colour.
                this.ClearValue(ForegroundProperty);
                Text = ""; //Clear the watermark's text.
                // If no binding existed when the hint was shown, there is nothing to restore and
                // the box stays unbound.
                if (_textBinding != null)
                {
                    this.SetBinding(TextBox.TextProperty, _textBinding);
                }
            }
        }

        private void ChangeText()
        {
            string m_str = Text;
            // Text that does not parse as a double is left exactly as typed.
            if (double.TryParse(Text, out double value))
            {
                int d = TradeHelper.CheckDecimal(value);

                // When the check returns zero the value is always rewritten. For example, with
                // Precision 2 the value 5 becomes "5.00".
                if (d == 0)
                {
                    // The "F" format pads or rounds to exactly Precision places, using the current
                    // culture's decimal separator.
                    m_str = string.Format("{0:F" + Precision + "}", value);
                    this.Text = m_str;
                    return;
                }
                // A nonzero result larger than Precision leaves the text untouched, so it is not
                // rounded down to fewer places.
                if (d <= Precision)
                {
                    m_str = string.Format("{0:F" + Precision + "}", value);
                    this.Text = m_str;
                }
            }

        }
    }
}
