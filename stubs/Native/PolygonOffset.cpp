/*
 * Stand-in for PolygonOffset.dll, the outline offset behind MovePointByCent.ExpandPolygon (and
 * through it ExpandeLines and MovePointEx). Exp hands the closed outline to Debian's Clipper
 * library (ClipperLib::ClipperOffset, mitred corners) and answers in its callers' terms: a
 * positive len grows the outline and a negative one shrinks it, whichever way it winds; *output
 * points at exactly pointcount points, point i being the corner of the result nearest to input
 * point i (the largest result outline is taken). The buffer is the library's and holds until the
 * same thread calls again, so callers need not free it. Exp returns the result's corner count; 0
 * when nothing is left (an outline shrunk away), and *output then holds the input unchanged.
 */
#include <polyclipping/clipper.hpp>
#include <cmath>
#include <vector>

struct Pt { double x, y; };
static const double Scale = 1000.0; // Clipper works on integers: keep three decimals

extern "C" int Exp(const Pt* poly, Pt** output, int pointcount, float len)
{
    static thread_local std::vector<Pt> buffer;
    buffer.assign(poly, poly + pointcount);
    *output = buffer.data();
    ClipperLib::Path path;
    for (int i = 0; i < pointcount; i++)
        path.push_back(ClipperLib::IntPoint(std::llround(poly[i].x * Scale), std::llround(poly[i].y * Scale)));
    ClipperLib::ClipperOffset offset(4.0);
    offset.AddPath(path, ClipperLib::jtMiter, ClipperLib::etClosedPolygon);
    ClipperLib::Paths result;
    offset.Execute(result, len * Scale);
    const ClipperLib::Path* best = nullptr;
    for (const auto& p : result)
        if (!best || std::fabs(ClipperLib::Area(p)) > std::fabs(ClipperLib::Area(*best))) best = &p;
    if (!best) return 0;
    for (int i = 0; i < pointcount; i++)
    {
        double nearest = INFINITY;
        for (const auto& q : *best)
        {
            double dx = q.X / Scale - poly[i].x, dy = q.Y / Scale - poly[i].y;
            if (dx * dx + dy * dy < nearest) { nearest = dx * dx + dy * dy; buffer[i] = { q.X / Scale, q.Y / Scale }; }
        }
    }
    return (int)best->size();
}
