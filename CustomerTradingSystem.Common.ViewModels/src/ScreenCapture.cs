/*
 * Turns on-screen controls into PNG images. A Windows Forms control or WebBrowser is rendered into
 * a System.Drawing.Bitmap, and a WPF element into a RenderTargetBitmap. Three methods decode the
 * PNG back into a frozen WPF BitmapImage held fully in memory, and the file overload writes the
 * PNG to disk instead. The methods share no state and need no call order.
 */
using System.Windows.Forms;
using System.Windows;
using CustomerTradingSystem.SnapWeb;

namespace CustomerTradingSystem.Common.ViewModels
{
    public class ScreenCapture
    {

        /// <summary>
        /// WinForm控件截图
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static System.Windows.Media.Imaging.BitmapImage CaptureWinFormControl(System.Windows.Forms.Control control)
        {
            // A disposed control yields null instead of an image, so callers must check the result
            // for null.
            if (control.IsDisposed) return null;

            // The bitmap is sized to the control's full Width and Height in pixels; a zero width
            // or height makes this constructor throw ArgumentException.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, control.Width, control.Height));

            // Create Bitmap Image resource
            System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            // Set Cache Option
            using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
            {
                // PNG is lossless, so the pixels carry over unchanged into the WPF image.
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad makes EndInit decode the whole stream at once, which is what lets the
                // using block dispose the MemoryStream right after; a lazy cache option would need
                // the stream kept open.
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                // Freezing makes the image read-only, so it can be handed to another thread, such
                // as the UI thread, without a Dispatcher call.
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }

        public static System.Windows.Media.Imaging.BitmapImage CaptureWinFormWebBrower(System.Windows.Forms.WebBrowser wb)
        {
            WebSnap ws = new WebSnap();
            // The snapshot rectangle covers the browser's full Width by Height from its top-left
            // corner, and WebSnap receives the underlying ActiveX object rather than the Forms
            // wrapper.
            System.Drawing.Bitmap myImage = ws.TakeSnapshot(wb.ActiveXInstance, new System.Drawing.Rectangle(0, 0, wb.Width, wb.Height));            
            // Create Bitmap Image resource
            System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            // Set Cache Option
            using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
            {
                // From here the conversion is the same PNG round trip as in CaptureWinFormControl.
                myImage.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }


        /// <summary>
        /// WPF控件截图
        /// </summary>
        /// <param name="p_FrameworkElement"></param>
        /// <returns></returns>
        public static System.Windows.Media.Imaging.BitmapImage SaveControlToImage(System.Windows.FrameworkElement p_FrameworkElement)
        {    
            // Create Bitmap Image resource
            System.Windows.Media.Imaging.RenderTargetBitmap bitmapImage = new System.Windows.Media.Imaging.RenderTargetBitmap((int)p_FrameworkElement.ActualWidth,
                (int)p_FrameworkElement.ActualHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);           
            // The target bitmap is made at 96 DPI, where one WPF unit is one pixel, and the actual
            // size is truncated to int, so an element 200.7 by 50.4 units gives a 200 by 50 pixel
            // image. ActualWidth and ActualHeight come from layout, so the element must already
            // have been measured and arranged.
            bitmapImage.Render(p_FrameworkElement);
          
            // The pixels are wrapped in a single PNG frame because a BitmapImage can only be built
            // from a stream or URI, not from a RenderTargetBitmap.
            System.Windows.Media.Imaging.PngBitmapEncoder encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapImage));
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            encoder.Save(memoryStream);
            System.Windows.Media.Imaging.BitmapImage bitmapImageTemp = new System.Windows.Media.Imaging.BitmapImage();
            bitmapImageTemp.BeginInit();
            bitmapImageTemp.StreamSource = memoryStream;
            // As in the WinForms path, OnLoad decodes the PNG during EndInit, and Freeze then
            // allows use from any thread.
            bitmapImageTemp.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            bitmapImageTemp.EndInit();
            bitmapImageTemp.Freeze();
            return bitmapImageTemp;
        }

        public static void SaveControlToImage(System.Windows.FrameworkElement p_FrameworkElement, string p_FileName)
        {
            // Create Bitmap Image resource
            System.Windows.Media.Imaging.RenderTargetBitmap bitmapImage = new System.Windows.Media.Imaging.RenderTargetBitmap((int)p_FrameworkElement.ActualWidth,
                (int)p_FrameworkElement.ActualHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            // This is the same 96 DPI render as the overload above, with the size truncated to
            // whole pixels.
            bitmapImage.Render(p_FrameworkElement);

            System.Windows.Media.Imaging.PngBitmapEncoder encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapImage));
            // File.Create creates the file or overwrites an existing one, and throws if the
            // directory does not exist. The using block closes the file even if encoding throws.
            using (System.IO.Stream fStream = System.IO.File.Create(p_FileName))
            {
                encoder.Save(fStream);
            }
        }
    }
}
