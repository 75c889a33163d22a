/*
 * Replaces a run of len points of a shape, starting at startindex, with new points. The
 * constructor first makes the replacement list exactly len long, either by padding it with
 * existing points or by inserting the surplus into the shape. Excute then copies values between
 * getedit() and getrel() entries and refreshes the shape's popup menu. UnExcute puts a copy of the
 * getrel() list in its place, keeping the layout and flipping the flag, then reruns Excute.
 */
using System;
using System.Collections.Generic;
using CanvasView.Design;
using Common.UIFrame.Control.List;
using System.Windows;
namespace CanvasView.EditMudle
{
    public partial class ReplacePoint : IEditAction
    {
        private List<Object> member = new List<Object>();
        public List<Object> Member
        {
            get { return member; }
            set { member = value; }
        }
        public ReplacePoint(KPolygon pl, int startindex, int len, PList<KPoint> rels)
        {
            
            bool nopolymodl = false;
            // Short-list trace: len=5, startindex=2 and three new points give dellen=2 and
            // start=5, so pl.Points[5] and pl.Points[6] are appended to rels.
            if (rels.Count < len)
            { 
                int dellen=len-rels.Count;
                int start = startindex+rels.Count;
                while (dellen > 0)
                {
                    rels.Add(pl.Points[start++]); dellen--;
                }
            }
            else if (rels.Count > len)
            {
                // Long-list trace: len=2, startindex=1 and five new points give addlen=3 and
                // start=3. The first three are moved from rels into pl.Points, each inserted at
                // index 3, leaving two in rels.
                int addlen = rels.Count - len;
                int start = startindex + len;
                while (addlen > 0)
                { pl.Points.Insert(start, rels[0]); rels.RemoveAt(0); addlen--; }
                 
                var lex = pl as GraphicsCanvas.Polygon;
                // nopolymodl becomes true only when surplus points went into a shape that is not a
                // GraphicsCanvas.Polygon with ModelInfoType 2.
                if (lex != null && lex.ModelInfoType == 2)
                {
                    lex.CloneToModle(rels);
                }
                else
                {
                    nopolymodl = true;
                    rels.ForEach(p => { p.Parent = pl; pl.BindingPropertyEx(p); });
                }
            }

            // Layout: [0] shape, [1] start index, [2] replacement list, [3] nopolymodl.
            member.Add(pl); member.Add(startindex); member.Add(rels); member.Add(nopolymodl);
        }
        public void Excute()
        {
           var ppp= getrel();
           // Entry j of getrel() takes its value from entry member[1] + j of getedit(), for as
           // many entries as getrel() holds.
           for (int i = Convert.ToInt32(member[1]), j = 0; j < ppp.Count; i++, j++)
           {
               ppp[j].CopyFrom(getedit()[i]);
           }

           var plyg = getpolygon() as GraphicsCanvas.Polygon;

           if (plyg != null && plyg.hasmenu == false)
           {
               plyg.hasmenu = true;
               plyg.Popmenu = plyg.InitModleMenu(plyg.Circuit);
           }
           if (plyg != null)
           { plyg.Popmenu.Update(); }
        }
        public void ExcuteEx()
        {
            // Unlike Excute, ExcuteEx copies nothing and creates the menu only if none exists.
            var plyg = getpolygon() as GraphicsCanvas.Polygon;
            if (plyg !=null&&plyg.hasmenu==false)
            {
                plyg.hasmenu = true;
                if (plyg.Popmenu == null)
                { plyg.Popmenu = plyg.InitModleMenu(plyg.Circuit); }
            }
            if (plyg != null && plyg.Popmenu != null)
            { plyg.Popmenu.Update(); }
        }
        public void UnExcute()
        {
            PList<KPoint> revelist= new PList<KPoint>();
            PList<KPoint> editlist= new PList<KPoint>();

            foreach (var edit in getedit())
            {
                editlist.Add(edit);
            }

            
            foreach (var rel in getrel())
            {
                revelist.Add(rel);
            }
            member[2] = editlist;

            // Layout kept: member[2] ends as revelist and the flag at [3] is flipped in place.
            member[2] = revelist;


            member[3] = !(bool)member[3];

            Excute();
        }
    }
}
