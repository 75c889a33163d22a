/*
 * Hands PLT text to the native LyDoCode routine along with X and Y resolution and two offsets, and
 * returns the text it produces.
 */
using CanvasView.Shape3D;
using Common.FARXWT;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CanvasView
{
    public static class LYKZHelper
    {
        /// <summary>
        /// Takes the text as a raw char pointer with its length passed by address; the returned
        /// pointer is read as a null-terminated ANSI string.
        /// </summary>
        [DllImport(@"LYKZDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern unsafe IntPtr LyDoCode(Char* pDataBuff, int* pDataLen, int ResX, int ResY, float KnifeOffset, float CloseOffset);

        /// <summary>
        /// PLT 补偿（扩边）处理
        /// </summary>
        /// <param name="content"></param>
        /// <param name="dpix"></param>
        /// <param name="dpiy"></param>
        /// <returns></returns>
        public static string PLTCompensate(string content, int dpix, int dpiy, float knifeoffset, float closeoffset)
        {
            unsafe
            {
                var result = "";

                // The routine reads ANSI text, so it gets the text's bytes (NUL-ended) and their
                // count, pinned while it reads them.
                byte[] data = Encoding.Default.GetBytes(content + "\0");
                fixed (byte* txt = data)
                {
                    int Len = data.Length - 1;

                    IntPtr p = LyDoCode((Char*)txt, &Len, dpix, dpiy, knifeoffset, closeoffset);
                    // A null pointer from the native side becomes a null string.
                    result = Marshal.PtrToStringAnsi(p);

                    return result;
                }
            }
        }
    }
}
