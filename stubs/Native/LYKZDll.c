/*
 * Stand-in for LYKZDll.dll, the cutter-side compensation behind LYKZHelper.PLTCompensate.
 * LyDoCode takes HPGL plot text (ANSI, *pDataLen bytes, plotter units at ResX by ResY dots per
 * inch; 1016, HPGL's 40 units a millimetre, where one is not given) and gives it back with two
 * compensations, both lengths in millimetres:
 *  - CloseOffset, the seal line: a closed stroke is cut on past its start, along its own first
 *    sides, for that length, so its joint is cut through;
 *  - KnifeOffset, the corner knife: a drag blade trails the knife's axis by that length, so the
 *    axis starts that far along the first side, overshoots each side's end by it and swings round
 *    the corner point on an arc of that radius (10 degree steps; turns under 5 degrees are not
 *    swung).
 * PU, PD, PA and PR are read (relative points made absolute, "PA;" written for both); every other
 * command passes through as it is. Points are written in whole plotter units. The answer is
 * NUL-terminated text in the library's own buffer, kept until the same thread calls again;
 * *pDataLen is set to its length. No text gives null.
 */
#include <ctype.h>
#include <locale.h>
#include <math.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { double x, y; } Pt;
typedef struct { Pt* p; size_t n, cap; } Stroke;
typedef struct { char* s; size_t len, cap; } Text;

static void add(Stroke* s, double x, double y)
{
    if (s->n == s->cap) s->p = realloc(s->p, (s->cap = s->cap * 2 + 16) * sizeof(Pt));
    s->p[s->n].x = x;
    s->p[s->n++].y = y;
}

static void put(Text* t, const char* fmt, ...)
{
    for (;;)
    {
        va_list a;
        va_start(a, fmt);
        int n = vsnprintf(t->s + t->len, t->cap - t->len, fmt, a);
        va_end(a);
        if (n >= 0 && (size_t)n < t->cap - t->len) { t->len += n; return; }
        t->s = realloc(t->s, t->cap = t->cap * 2 + n + 64);
    }
}

/* Writes the pen-down stroke s (plotter units; sx, sy units a millimetre) with its compensations. */
static void flush(Text* out, Stroke* s, double sx, double sy, double knife, double close)
{
    Stroke m = { 0 }, c = { 0 };
    for (size_t i = 0; i < s->n; i++) add(&m, s->p[i].x / sx, s->p[i].y / sy);
    size_t n = m.n;
    if (close > 0 && n > 2 && hypot(m.p[n - 1].x - m.p[0].x, m.p[n - 1].y - m.p[0].y) < 0.01)
        for (size_t i = 1; i < n && close > 0; i++)
        {
            double dx = m.p[i].x - m.p[i - 1].x, dy = m.p[i].y - m.p[i - 1].y, d = hypot(dx, dy);
            double f = d > close ? close / d : 1, x = m.p[i - 1].x + dx * f, y = m.p[i - 1].y + dy * f;
            add(&m, x, y);
            close -= d;
        }
    if (knife > 0)
    {
        double last = 0;
        for (size_t i = 1; i < m.n; i++)
        {
            Pt a = m.p[i - 1], b = m.p[i];
            if (hypot(b.x - a.x, b.y - a.y) < 1e-9) continue;
            double dir = atan2(b.y - a.y, b.x - a.x);
            if (c.n == 0) add(&c, a.x + knife * cos(dir), a.y + knife * sin(dir));
            else
            {
                double turn = remainder(dir - last, 2 * M_PI);
                int steps = (int)ceil(fabs(turn) / (M_PI / 18));
                if (fabs(turn) > M_PI / 36)
                    for (int k = 1; k <= steps; k++)
                        add(&c, a.x + knife * cos(last + turn * k / steps), a.y + knife * sin(last + turn * k / steps));
            }
            add(&c, b.x + knife * cos(dir), b.y + knife * sin(dir));
            last = dir;
        }
    }
    Stroke* w = knife > 0 ? &c : &m;
    if (w->n > 1)
    {
        if (w == &c) put(out, "PU%ld,%ld;", lround(c.p[0].x * sx), lround(c.p[0].y * sy));
        put(out, "PD");
        for (size_t i = 1; i < w->n; i++) put(out, i > 1 ? ",%ld,%ld" : "%ld,%ld", lround(w->p[i].x * sx), lround(w->p[i].y * sy));
        put(out, ";");
    }
    free(m.p);
    free(c.p);
    s->n = 0;
}

char* LyDoCode(const char* pDataBuff, int* pDataLen, int ResX, int ResY, float KnifeOffset, float CloseOffset)
{
    static __thread Text out;
    if (!pDataBuff || !pDataLen) return NULL;
    locale_t cloc = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), old = uselocale(cloc);
    char* in = malloc(*pDataLen + 1);
    memcpy(in, pDataBuff, *pDataLen);
    in[*pDataLen] = 0;
    out.len = 0;
    put(&out, "");
    double sx = (ResX > 0 ? ResX : 1016) / 25.4, sy = (ResY > 0 ? ResY : 1016) / 25.4, x = 0, y = 0;
    int down = 0, rel = 0;
    Stroke s = { 0 };
    for (char* p = in; *p; )
    {
        char* q = p + strcspn(p, ";\r\n");
        while (p < q && isspace((unsigned char)*p)) p++;
        char op = q - p >= 2 && toupper((unsigned char)p[0]) == 'P' ? (char)toupper((unsigned char)p[1]) : 0;
        if (op != 'U' && op != 'D' && op != 'A' && op != 'R')
        {
            flush(&out, &s, sx, sy, KnifeOffset, CloseOffset);
            if (q > p) put(&out, "%.*s;", (int)(q - p), p);
        }
        else
        {
            if (op == 'U') { flush(&out, &s, sx, sy, KnifeOffset, CloseOffset); down = 0; }
            if (op == 'D') down = 1;
            if (op == 'A' || op == 'R') { rel = op == 'R'; put(&out, "PA;"); }
            double v[2];
            int k = 0, moves = 0;
            for (char* r = p + 2; r < q; )
            {
                char* e;
                double val = strtod(r, &e);
                if (e == r || e > q) { r++; continue; }
                r = e;
                v[k++] = val;
                if (k < 2) continue;
                k = 0;
                double nx = rel ? x + v[0] : v[0], ny = rel ? y + v[1] : v[1];
                if (down)
                {
                    if (s.n == 0) add(&s, x, y);
                    add(&s, nx, ny);
                }
                else put(&out, moves++ ? ",%ld,%ld" : "PU%ld,%ld", lround(nx), lround(ny));
                x = nx;
                y = ny;
            }
            if (moves) put(&out, ";");
            else if (op == 'U') put(&out, "PU;");
        }
        p = *q ? q + 1 : q;
    }
    flush(&out, &s, sx, sy, KnifeOffset, CloseOffset);
    free(s.p);
    free(in);
    uselocale(old);
    freelocale(cloc);
    *pDataLen = (int)out.len;
    return out.s;
}
