/*
 * Records an image and its target location as an edit action, with the KImage at Member[0] and the
 * location at Member[1]. ExcuteEx forwards to Excute.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CanvasView.Design;
using CanvasView.EditMudle;
using CanvasView.Model;
using Common.UIFrame.Control.List;
using CanvasView.CanvasLogic;

namespace CanvasView.CanvasLogic.EditMudle
{
    public class AddImage : CanvasView.EditMudle.IEditAction
    {
        private List<Object> member = new List<Object>();
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        /// <summary>
        /// The location is a struct stored boxed, so readers must cast Member[1] back to
        /// System.Windows.Point.
        /// </summary>
        public AddImage(KImage img, Point location)
        {
            member.Add(img); member.Add(location);
        }

        public void Excute()
        {
        }
        public void ExcuteEx()
        {
            Excute();
        }

        public void UnExcute()
        {
        }
    }
}
