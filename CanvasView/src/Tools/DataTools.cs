/*
 * Stateless extension helpers: keyed per-character and per-byte transforms, hex and PNG
 * conversion, membership and range tests, array slicing, mapping in place, one thread per item,
 * and first-match searches. The methods are independent of each other; the share view model uses
 * In to test its source type against a list of values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.IO;
using System.Threading;

namespace CanvasView.Tools
{
    public static class DataTools
    {
        /// <summary>
        /// Because + binds tighter than ^, this computes (c+1) XOR (key+2), then adds 1: for c 65
        /// and key 1, 66 ^ 3 = 65, which gives 66.
        /// </summary>
        public static char Enc(this char c, char key)
        {

            return (char)((((int)c + 1) ^ ((int)key) + 2) + 1);
        }
        /// <summary>
        /// Computes c*2 - key - 3 as an int, then casts to char; for c 66 and key 1 that is 128.
        /// </summary>
        public static char Dec(this char c, char key)
        {
            return (char)(
                ((int)c * 2
                - (int)key) - 3);
        }
        /// <summary>
        /// Each byte becomes two uppercase hex digits, so {10, 255} gives "0AFF" and an empty array
        /// gives "".
        /// </summary>
        public static string ToHex(this byte[] dta)
        {
            var s = "";
            foreach (var item in dta)
            {
                s += ((int)item).ToString("X2");
            }
            return s;
        }
        public static byte Enc(this byte c, byte key)
        {
            // Same arithmetic as the char overload; the cast keeps the low 8 bits in the default
            // unchecked context.
            return (byte)((((int)c + 1) ^ ((int)key) + 2) + 1);

        }
        public static byte Dec(this byte c, byte key)
        {
            // The cast keeps the low 8 bits: c 200 and key 10 give 387, stored as 131, and c 0
            // gives -13, stored as 243.
            return (byte)(
                ((int)c * 2
                - (int)key) - 3);

        }
        /// <summary>
        /// The image is always encoded as PNG, whatever format it was loaded from; Position is
        /// reset to 0 so the read starts at the first encoded byte.
        /// </summary>
        public static byte[] ToBytes(this Image img)
        {
            var stream = new MemoryStream();
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;

            var pData = new byte[stream.Length];
            stream.Read(pData, 0, (int)stream.Length);
            return pData;
        }
        public static Image ToImage(this byte[] dt)
        {
            // The MemoryStream is not disposed, because Image.FromStream needs its stream to stay
            // open for as long as the image is used.
            var stream = new MemoryStream(dt);
            return Image.FromStream(stream);
        }
        /// <summary>
        /// 判断数据是否在数组中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static bool In<T>(this T value, params T[] values)
            where T : IComparable<T>
        {
            // A null value is never a member. Otherwise Equals is used, not CompareTo, and an
            // empty values list returns false.
            if (value == null)
            {
                return false;
            }
            foreach (T item in values)
            {
                if (value.Equals(item))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 计算两个数组中相同位置相等元素的比例
        /// </summary>
        /// <param name="dta"></param>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static double Like(this byte[] dta, byte[] ts)
        {
            // Arrays of different length score 0. For {1,2,3,4} against {1,9,3,0}, 2 of 4
            // positions match, giving 0.5; two empty arrays give 0/0, which is NaN.
            if (dta.Length != ts.Length)
            {
                return 0;
            }
            int len = dta.Length;
            var count = 0;
            for (int i = 0; i < len; i++)
            {
                if (dta[i] == ts[i])
                {
                    count += 1;
                }
            }
            return (double)(count) / len;
        }

        /// <summary>
        /// 判断数据是否在数组中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static bool In<T>(this T value, List<T> values)
              where T : IComparable<T>
        {
            // The list is copied to an array and checked with the params overload.
            return value.In(values.ToArray());
        }
        /// <summary>
        /// 是否位于某区间内
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="i"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static bool Between<T>(this T i, T start, T end)
             where T : IComparable<T>
        {
            // Both ends are inclusive and start must not exceed end: "b".Between("a","c") is true,
            // while "b".Between("c","a") is false.
            if (i == null)
            {
                return false;
            }
            return i.CompareTo(start) >= 0 && i.CompareTo(end) <= 0;
        }
        /// <summary>
        /// 截取序列
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arr"></param>
        /// <param name="Start"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static T[] SubValues<T>(this T[] arr, int Start, int Length)
              where T : IComparable<T>
        {
            var arrnewALL = new List<T>();
            // Length now holds the last index to include: Start 2 and Length 3 select indices 2 to
            // 4. Indices past the end are skipped, so a 4-element array yields only indices 2 and
            // 3.
            Length = Start + Length - 1;
            int i = 0;
            while (i < arr.Length)
            {
                if (i >= Start && i <= Length)
                {
                    arrnewALL.Add(arr[i]);
                }
                i++;
            }
            T[] ret = new T[arrnewALL.Count];
            for (int x = 0; x < arrnewALL.Count; x++)
            {
                ret[x] = arrnewALL[x];
            }
            return ret;
        }
        /// <summary>
        /// 对每个元素应用转换
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        /// <param name="act"></param>
        /// <returns></returns>
        public static T[] Voke<T>(this T[] values, Func<T, T> act)
        {
            // Overwrites the caller's array in place and returns the same instance.
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = act(values[i]);
            }
            return values;
        }
        public static T[] Voke<T>(this List<T> values, Func<T, T> act)
        {
            // Works on a copy, so the list itself stays unchanged, and the mapped array is
            // returned.
            return values.ToArray().Voke(act);
        }
        public static void Run<T>(this T[] values, Action<T> act)
        {
            // Starts one new thread per item and returns at once without waiting; the item goes in
            // as the thread's start parameter and is cast back to T.
            foreach (var item in values)
            {
                new Thread(new ParameterizedThreadStart((o) =>
                {
                    act((T)o);
                })).Start(item);

            }
        }
        public static void Run<T>(this List<T> values, Action<T> act)
        {
            foreach (var item in values)
            {
                new Thread(new ParameterizedThreadStart((o) => {
                    act((T)o);

                })).Start(item);

            }
        }
        /// <summary>
        /// Runs act on each item in order on the calling thread.
        /// </summary>
        public static void Voke<T>(this T[] values, Action<T> act)
        {
            foreach (var item in values)
            {
                act(item);
            }
        }
        /// <summary>
        /// 是否位于某区间内
        /// </summary>
        /// <param name="value"></param>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        public static bool Between(this int value, int num1, int num2)
        {
            // The order of the bounds does not matter and both ends are inclusive: 5.Between(10,
            // 1) and 5.Between(1, 10) are both true.
            return (value >= num1 && value <= num2) || (value >= num2 && value <= num1);
        }
        /// <summary>
        /// 是否位于某区间内
        /// </summary>
        /// <param name="value"></param>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        public static bool Between(this double value, double num1, double num2)
        {
            return (value >= num1 && value <= num2) || (value >= num2 && value <= num1);
        }
        /// <summary>
        /// 是否在某区间内
        /// </summary>
        /// <param name="value"></param>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        public static bool Between(this float value, double num1, double num2)
        {
            // The float is widened to double before comparing with the bounds.
            return (value >= num1 && value <= num2) || (value >= num2 && value <= num1);
        }
        /// <summary>
        /// 是否位于某区间内
        /// </summary>
        /// <param name="value"></param>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        public static bool Between(this long value, long num1, long num2)
        {
            return (value >= num1 && value <= num2) || (value >= num2 && value <= num1);
        }
        /// <summary>
        /// 查找数组中第一个符合条件的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T TakeOneWhere<T>(this T[] array, Func<T, T, bool> func)
        {
            // Calls func with the first element and each later element, and returns the first
            // later one it accepts. The first element itself is never returned. For {3,5,7} with
            // (a,b) => b > a+1, the result is 5; an empty array gives default(T).
            if (array.Length > 0)
            {
                var t0 = array[0];
                var tr1 = func(t0, array[0]);
                for (var i = 1; i < array.Length; i++)
                {
                    var tr2 = func(t0, array[i]);
                    if (tr2 == true)
                        return array[i];
                }
            }
            return default(T);
        }
        /// <summary>
        /// 查找数组中第一个符合条件的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T TakeOneWhere<T>(this List<T> array, Func<T, T, bool> func)
        {
            // Same search as the array overload: the first element is only the reference value,
            // and an empty list gives default(T).
            if (array.Count > 0)
            {
                var t0 = array[0];
                var tr1 = func(t0, array[0]);
                for (var i = 1; i < array.Count; i++)
                {
                    var tr2 = func(t0, array[i]);
                    if (tr2 == true)
                        return array[i];
                }
            }
            return default(T);
        }
        /// <summary>
        /// 查找数组中第一个符合条件的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T TakeOneWhere<T>(this IList<T> array, Func<T, T, bool> func)
        {
            // A null list gives default(T); otherwise the search matches the array overload.
            if (array == null)
                return default(T);
            if (array.Count > 0)
            {
                var t0 = array[0];
                var tr1 = func(t0, array[0]);
                for (var i = 1; i < array.Count; i++)
                {
                    var tr2 = func(t0, array[i]);
                    if (tr2 == true)
                        return array[i];
                }
            }
            return default(T);
        }
        /// <summary>
        /// 查找数组中第一个符合条件的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T TakeOneWhere<T>(this IEnumerable<T> array, Func<T, T, bool> func)
        {
            // Walks every element as func's second argument and returns the first it accepts, so
            // unlike the list overloads the first element can be returned.
            if (array == null)
                return default(T);
            var t0 = default(T);
            var hasT0 = false;
            foreach (var i in array)
            {
                if (!hasT0)
                {
                    t0 = i;
                    hasT0 = true;
                }
                var tr2 = func(t0, i);
                if (tr2 == true)
                    return i;
            }
            return default(T);
        }
        /// <summary>
        /// 查找数组中第一个符合条件的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T TakeOneWhere<T>(this IEnumerator<T> array, Func<T, T, bool> func)
        {
            if (array == null)
                return default(T);
            // Continues from the enumerator's current position and passes each element as both
            // arguments; after a match, the enumerator stays on the returned element.
            while (array.MoveNext())
            {
                var t0 = array.Current;
                if (func(t0, t0))
                {
                    return t0;
                }
            }
            return default(T);
        }

        public static bool StartWith(this byte[] val, byte[] v)
        {
            // Prefix test: {1,2,3} starts with {1,2}, an empty v always matches, and a val shorter
            // than v never does.
            if (val.Length < v.Length)
            {
                return false;
            }
            for (var i = 0; i < v.Length; i++)
            {
                if (val[i] != v[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
