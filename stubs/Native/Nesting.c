/*
 * Stand-in for Nesting.dll, the true-shape nesting engine declared in
 * ViewModel/AutolayoutNesting.cs. This one packs bounding boxes on shelves: plt is the pattern text
 * (ANSI, NUL-terminated; "PP1" then "P1" opens an outline, "x,y" lines give its points, as
 * PltHelper3.GetGraphs reads it, or "P<n>) x,y," lines, as PltHelper3.GetContent writes it);
 * outlines go tallest first into rows across the roll width panel_w (x), entity_space apart, a row
 * starting below the tallest box of the one before; one wider than the roll is turned a quarter.
 * With a sheet length panel_h above 0 a row that would leave the sheet starts the next sheet,
 * panel_space further on. The callback gets the length used along the roll (y) and the outlines
 * moved to their places, in their input order, as pattern text. threadcount and time_second are not
 * needed by shelf packing. Nesting runs on the caller's thread: it returns 0 when it has reported,
 * 1 when StopNesting stopped it (nothing is reported), -1 while another run is going, -2 with no
 * outline or no roll width, -3 when an outline fits neither way.
 */
#include <locale.h>
#include <math.h>
#include <stdatomic.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void (*NESTING_RESULT_CALLBACK)(double len, const char* plt);
typedef struct { double* xy; int n, cap; double x0, y0, w, h, px, py; int turned; } Shape;

static atomic_int running, stopping;

static int taller(const void* a, const void* b)
{
    double d = (*(Shape* const*)b)->h - (*(Shape* const*)a)->h;
    return (d > 0) - (d < 0);
}

static int nest(Shape* shapes, int count, double w, double h, double sheet_space, double gap, double* used)
{
    Shape** order = malloc(count * sizeof(Shape*));
    for (int i = 0; i < count; i++)
    {
        Shape* s = order[i] = &shapes[i];
        if (s->w > w && s->h <= w) { double t = s->w; s->w = s->h; s->h = t; s->turned = 1; }
        if (s->w > w || (h > 0 && s->h > h)) { free(order); return -3; }
    }
    qsort(order, count, sizeof(Shape*), taller);
    double x = 0, y = 0, row = 0, sheet = 0;
    *used = 0;
    for (int i = 0; i < count; i++)
    {
        if (atomic_load(&stopping)) { free(order); return 1; }
        Shape* s = order[i];
        if (x > 0 && x + s->w > w) { y += row + gap; x = 0; row = 0; }
        if (h > 0 && y + s->h > sheet + h) { sheet += h + sheet_space; y = sheet; x = 0; row = 0; }
        s->px = x;
        s->py = y;
        x += s->w + gap;
        if (s->h > row) row = s->h;
        if (y + s->h > *used) *used = y + s->h;
    }
    free(order);
    return 0;
}

static int read_shapes(const char* text, Shape** out)
{
    int count = 0;
    Shape* shapes = NULL;
    for (const char* p = text; *p; )
    {
        const char* a = strstr(p, "PP1"), *b = strstr(p, "PP2"), *end = !a ? b : !b ? a : a < b ? a : b;
        size_t len = end ? (size_t)(end - p) : strlen(p);
        while (len && (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n')) { p++; len--; }
        if (len >= 2 && p[0] == 'P' && p[1] == '1')
        {
            shapes = realloc(shapes, ++count * sizeof(Shape));
            memset(&shapes[count - 1], 0, sizeof(Shape));
        }
        if (count)
            for (const char* l = p; l < p + len; l += strspn(l, "\r\n"))
            {
                size_t line = strcspn(l, "\r\n");
                /* a numbered point "P<n>) x,y," */
                const char* q = l + (*l == 'P' ? 1 + strspn(l + 1, "0123456789") : 0);
                q = q > l + 1 && *q == ')' ? q + 1 : l;
                double x, y;
                int used = 0;
                if (line && sscanf(q, " %lf ,%lf%n", &x, &y, &used) == 2 && q + used <= l + line && q + used <= p + len)
                {
                    Shape* s = &shapes[count - 1];
                    if (s->n == s->cap) s->xy = realloc(s->xy, (s->cap = s->cap * 2 + 16) * 2 * sizeof(double));
                    s->xy[2 * s->n] = x;
                    s->xy[2 * s->n++ + 1] = y;
                }
                l += line;
            }
        p = end ? end + 3 : p + len;
    }
    int kept = 0;
    for (int i = 0; i < count; i++)
        if (shapes[i].n) shapes[kept++] = shapes[i];
    *out = shapes;
    return kept;
}

int Nesting(const char* plt, double panel_w, double panel_h, double panel_space, double entity_space,
            NESTING_RESULT_CALLBACK callback, int threadcount, int time_second)
{
    if (atomic_exchange(&running, 1)) return -1;
    atomic_store(&stopping, 0);
    locale_t cloc = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), old = uselocale(cloc);
    Shape* shapes = NULL;
    int count = plt ? read_shapes(plt, &shapes) : 0, rc = -2;
    double used = 0;
    for (int i = 0; i < count; i++)
    {
        Shape* s = &shapes[i];
        double x1 = -INFINITY, y1 = -INFINITY;
        s->x0 = s->y0 = INFINITY;
        for (int k = 0; k < s->n; k++)
        {
            s->x0 = fmin(s->x0, s->xy[2 * k]);
            s->y0 = fmin(s->y0, s->xy[2 * k + 1]);
            x1 = fmax(x1, s->xy[2 * k]);
            y1 = fmax(y1, s->xy[2 * k + 1]);
        }
        s->w = x1 - s->x0;
        s->h = y1 - s->y0;
    }
    if (count > 0 && panel_w > 0) rc = nest(shapes, count, panel_w, panel_h, panel_space, entity_space, &used);
    if (rc == 0 && callback)
    {
        size_t cap = 64, len = 0;
        for (int i = 0; i < count; i++) cap += 32 + shapes[i].n * 48;
        char* text = malloc(cap);
        len += sprintf(text, "PPP00000001,NAME nest\r\n");
        for (int i = 0; i < count; i++)
        {
            Shape* s = &shapes[i];
            len += sprintf(text + len, "PP1P1)\r\nPP2 ");
            for (int k = 0; k < s->n; k++)
            {
                double dx = s->xy[2 * k] - s->x0, dy = s->xy[2 * k + 1] - s->y0;
                /* a quarter turn: the box's old height is its width now */
                double x = s->turned ? s->w - dy : dx, y = s->turned ? dx : dy;
                len += sprintf(text + len, "%.2f,%.2f\r\n", s->px + x, s->py + y);
            }
            len += sprintf(text + len, "PP2\r\n");
        }
        callback(used, text);
        free(text);
    }
    for (int i = 0; i < count; i++) free(shapes[i].xy);
    free(shapes);
    uselocale(old);
    freelocale(cloc);
    atomic_store(&running, 0);
    return rc;
}

void StopNesting(void) { atomic_store(&stopping, 1); }

int IsInNesting(void) { return atomic_load(&running); }
