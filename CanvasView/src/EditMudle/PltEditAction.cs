/*
 * Declares the contract for edit actions that can be run and reverted, plus byte-backed enums
 * naming the side a shape is stretched from and the corner or centre it is zoomed from.
 */
using System.Collections.Generic;
using System.Windows;
using Clipper2Lib;
using Common;

namespace CanvasView.EditMudle
{
    /// <summary>
    /// Member carries the objects an action works on, and UnExcute reverses Excute.
    /// </summary>
    public interface IEditAction
    {
        List<object> Member { get; set; }
        void Excute();
        void UnExcute();
        void ExcuteEx();
    }

    public enum TensileType : byte
    {
        /// <summary>
        /// 上
        /// </summary>
        Up,
        /// <summary>
        /// 左
        /// </summary>
        Left,
        /// <summary>
        /// 下
        /// </summary>
        Down,
        /// <summary>
        /// 右
        /// </summary>
        Right,
        /// <summary>
        /// 以中心为准（两边同时拉伸）
        /// </summary>
        Centre
    }
    public enum ZoomType : byte
    {
        LeftUp,
        LeftDown,
        RightUp,
        RightDown,
        /// <summary>
        /// ByCent scales about the centre rather than a fixed corner.
        /// </summary>
        ByCent,
        /// <summary>
        /// Another name for ByCent (the edit frame's ZoomByCent).
        /// </summary>
        CentreMove = ByCent,
        /// <summary>
        /// Plain scale about the turning centre of the edit frame (Tools.RotateRect.Cent).
        /// </summary>
        Scale
    }
}
