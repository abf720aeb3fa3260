using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CustomerTradingSystem.SnapWeb
{
    /// <summary>
    /// 网页截图：通过浏览器控件文档的IViewObject绘制到位图。
    /// </summary>
    public class WebSnap
    {
        private const int DVASPECT_CONTENT = 1;

        /// <summary>
        /// 截取浏览器ActiveX控件的指定区域
        /// </summary>
        /// <param name="activeX">浏览器控件的ActiveX实例</param>
        /// <param name="rect">截图区域</param>
        /// <returns></returns>
        public Bitmap TakeSnapshot(object activeX, Rectangle rect)
        {
            // Read by late binding, so any ActiveX object exposing a Document property works.
            object document = activeX.GetType().InvokeMember("Document", BindingFlags.GetProperty, null, activeX, null);
            // Falls back to the control itself when the document is null or lacks IViewObject; if
            // neither has it, the cast throws.
            IViewObject viewObject = (document as IViewObject) ?? (IViewObject)activeX;
            // Width and height must be positive or the Bitmap constructor throws.
            Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                IntPtr hdc = graphics.GetHdc();
                try
                {
                    RECT bounds = new RECT { left = rect.Left, top = rect.Top, right = rect.Right, bottom = rect.Bottom };
                    // Lindex -1 draws the whole object. The HRESULT is kept, not thrown, so a
                    // failed draw returns a blank bitmap.
                    viewObject.Draw(DVASPECT_CONTENT, -1, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, hdc, ref bounds, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                }
                finally
                {
                    // The DC must be released before the Graphics is disposed or the bitmap is
                    // used again.
                    graphics.ReleaseHdc(hdc);
                }
            }
            // The caller owns the bitmap and must dispose it.
            return bitmap;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// OLE的IViewObject，只声明用到的第一个方法
        /// </summary>
        [ComImport, Guid("0000010d-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IViewObject
        {
            [PreserveSig]
            int Draw(int dwDrawAspect, int lindex, IntPtr pvAspect, IntPtr ptd, IntPtr hdcTargetDev, IntPtr hdcDraw, ref RECT lprcBounds, IntPtr lprcWBounds, IntPtr pfnContinue, IntPtr dwContinue);
        }
    }
}
