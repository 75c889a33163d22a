/*
 * Pastes shapes from LibryController's CopyCutData. The constructor captures that data as a Stream
 * together with the command name and a target point. Excute obtains the shape list through
 * getlist(), rewinds the stream, and registers each shape's first point in ZoomRD. It also hands
 * ModelImgPolygon shapes to ClearImagWhenChange and refreshes their style. ExcutenNoUpdateStyle
 * and ExcuteReturn follow the same steps with fewer side effects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using CanvasView.Design;
using Common.UIFrame.Control.List;
namespace CanvasView.EditMudle
{
    public partial class PastePolygon : IEditAction
    {
        /// <summary>
        /// Layout: [0] the data stream or null, [1] the command name, [2] the paste point.
        /// </summary>
        private List<Object> member = new List<Object>();
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        public PastePolygon(String cmd, KPoint point)
        {
            Stream data = null;

            if (PolygonHelper.LibryController.Instance.CopyCutData != null)
            {
                var bytes= (PolygonHelper.LibryController.Instance.CopyCutData as byte[]);
                // Byte data is wrapped in a new MemoryStream. Any other value is used only if it
                // is a Stream; otherwise data stays null and every execute method returns early.
                data = bytes != null ? new MemoryStream(bytes) :PolygonHelper. LibryController.Instance.CopyCutData as Stream;
            }

            member.Add(data); member.Add(cmd); member.Add(point);

            // CCMidPoint is cleared here and again on every execute.
            PolygonHelper.LibryController.Instance.CCMidPoint.Clear();
        }
        public void Excute()
        {
 
            if (Member[0] == null)
            { return; }

            var cmd = (string)member[1];
            var data = (Stream)member[0];

            PList<KPolygon> lst = null;

            // For Cut the stream is rewound after getlist(), for other commands before it, so a
            // repeated non-cut paste always starts from position 0.
            if (cmd == ApplicationCommands.Cut.Name)
            {
                lst = getlist();
                data.Seek(0, System.IO.SeekOrigin.Begin);
            }
            else
            {
                data.Seek(0, System.IO.SeekOrigin.Begin);
                lst = getlist();
            }
            PolygonHelper.LibryController.Instance.CCMidPoint.Clear();
            // A second getlist() call gathers the ModelImgPolygon shapes. They are assigned to
            // ModelImgPolygon.ClearImagWhenChange and get UpdateStyle only after the points are
            // registered.
            var mbl = getlist().FindAll(pp => pp is ModelImgPolygon);
            ModelImgPolygon.ClearImagWhenChange=mbl;
            foreach (KPolygon p in lst)
            {
                gl.LogicController.Instance.ZoomRD.Points.Add(p.Points[0]);
            }

            foreach (KPolygon mb in mbl)
            { mb.UpdateStyle(); }
        }
        /// <summary>
        /// Same as Excute but without setting ClearImagWhenChange or updating styles.
        /// </summary>
        public void ExcutenNoUpdateStyle()
        {
            if (Member[0] == null)
            { return; }

            var cmd = (string)member[1];
            var data = (Stream)member[0];

            PList<KPolygon> lst;
            if (cmd == ApplicationCommands.Cut.Name)
            {
                lst = getlist();
                data.Seek(0, System.IO.SeekOrigin.Begin);
            }
            else
            {
                data.Seek(0, System.IO.SeekOrigin.Begin);
                lst = getlist();
            }
                PolygonHelper.LibryController.Instance.CCMidPoint.Clear();

                var mbl = getlist().FindAll(pp => pp is ModelImgPolygon);

                lst.ForEach(p =>
                {
                    gl.LogicController.Instance.ZoomRD.Points.Add(p.Points[0]);
                });
        }

        public void ExcuteEx()
        {
            Excute();
        }

        /// <summary>
        /// Returns the list without registering points in ZoomRD; returns null when there is no
        /// data.
        /// </summary>
        public PList<KPolygon> ExcuteReturn()
        {
            PList<KPolygon> lst;
            if (Member[0] == null)
            { return null; }

            var cmd = (string)member[1];
            var data = (Stream)member[0];

            if (cmd == ApplicationCommands.Cut.Name)
            {
                lst = getlist();
                data.Seek(0, System.IO.SeekOrigin.Begin);
            }
            else
            {
                data.Seek(0, System.IO.SeekOrigin.Begin);
                lst = getlist();
            }

                PolygonHelper.LibryController.Instance.CCMidPoint.Clear();

            return lst;
        }
        public void UnExcute()
        {
        }
    }
}
