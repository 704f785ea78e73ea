/* Stand-in for kb2d_lanrolor (GSLIB-style 2-D kriging, outside program, not to be had here).
 * Reads kb2d.par in the current directory (START OF PARAMETERS, data file, x y value columns,
 * trimming limits, debug level, debug file, output file, nx xmn xsiz, ny ymn ysiz, block
 * discretisation, min and max data, search radius, kriging type (0 simple, 1 ordinary) and
 * simple-kriging mean, nst and nugget, then per structure: type (1 spherical, 2 exponential,
 * 3 Gaussian), sill, azimuth, max and min range) and the GEO-EAS data file, krigs every node of the
 * grid by point kriging, and writes four header lines, then "x y estimate variance" per node, x
 * fastest, from the lower-left node; -999 where a node can't be estimated.
 * Built as the program kb2d_lanrolor and as libkb2d_lanrolor.so with entry KB2D_LANROLOR. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAXST 4
static int nst, it[MAXST];
static double c0, cc[MAXST], aa[MAXST];

static double cova(double h)
{
    double c = h == 0 ? c0 : 0;
    for (int i = 0; i < nst; i++) {
        double r = aa[i] > 0 ? h / aa[i] : 1e30, g;
        if (it[i] == 2) g = 1 - exp(-3 * r);
        else if (it[i] == 3) g = 1 - exp(-3 * r * r);
        else g = r < 1 ? 1.5 * r - 0.5 * r * r * r : 1;
        c += cc[i] * (1 - g);
    }
    return c;
}

static int line(FILE *f, char *buf, int n) { return fgets(buf, n, f) != NULL; }

/* Solves a[n][n+1] in place by Gaussian elimination; returns 0 when singular. */
static int solve(double *a, int n)
{
    for (int k = 0; k < n; k++) {
        int p = k;
        for (int i = k + 1; i < n; i++) if (fabs(a[i * (n + 1) + k]) > fabs(a[p * (n + 1) + k])) p = i;
        if (fabs(a[p * (n + 1) + k]) < 1e-12) return 0;
        for (int j = 0; j <= n; j++) { double t = a[k * (n + 1) + j]; a[k * (n + 1) + j] = a[p * (n + 1) + j]; a[p * (n + 1) + j] = t; }
        for (int i = 0; i < n; i++) {
            if (i == k) continue;
            double f = a[i * (n + 1) + k] / a[k * (n + 1) + k];
            for (int j = k; j <= n; j++) a[i * (n + 1) + j] -= f * a[k * (n + 1) + j];
        }
    }
    for (int i = 0; i < n; i++) a[i * (n + 1) + n] /= a[i * (n + 1) + i];
    return 1;
}

static double *dist_;
static int bydist(const void *a, const void *b) { double d = dist_[*(int *)a] - dist_[*(int *)b]; return d < 0 ? -1 : d > 0; }

int KB2D_LANROLOR(void)
{
    char buf[1024], datafl[512], outfl[512];
    int ix, iy, iv, idbg, nx, ny, nxdis, nydis, ndmin, ndmax, ktype;
    double tmin, tmax, xmn, xsiz, ymn, ysiz, radius, skmean, ang, amin;
    FILE *p = fopen("kb2d.par", "r");
    if (!p) { fprintf(stderr, "kb2d.par not found\n"); return 1; }
    while (line(p, buf, sizeof buf) && strncmp(buf, "START", 5) != 0) ;
    int ok = line(p, buf, sizeof buf) && sscanf(buf, "%511s", datafl) == 1
        && line(p, buf, sizeof buf) && sscanf(buf, "%d %d %d", &ix, &iy, &iv) == 3
        && line(p, buf, sizeof buf) && sscanf(buf, "%lf %lf", &tmin, &tmax) == 2
        && line(p, buf, sizeof buf) && sscanf(buf, "%d", &idbg) == 1
        && line(p, buf, sizeof buf)
        && line(p, buf, sizeof buf) && sscanf(buf, "%511s", outfl) == 1
        && line(p, buf, sizeof buf) && sscanf(buf, "%d %lf %lf", &nx, &xmn, &xsiz) == 3
        && line(p, buf, sizeof buf) && sscanf(buf, "%d %lf %lf", &ny, &ymn, &ysiz) == 3
        && line(p, buf, sizeof buf) && sscanf(buf, "%d %d", &nxdis, &nydis) == 2
        && line(p, buf, sizeof buf) && sscanf(buf, "%d %d", &ndmin, &ndmax) == 2
        && line(p, buf, sizeof buf) && sscanf(buf, "%lf", &radius) == 1
        && line(p, buf, sizeof buf) && sscanf(buf, "%d %lf", &ktype, &skmean) == 2
        && line(p, buf, sizeof buf) && sscanf(buf, "%d %lf", &nst, &c0) == 2 && nst >= 1 && nst <= MAXST;
    for (int i = 0; ok && i < nst; i++)
        ok = line(p, buf, sizeof buf) && sscanf(buf, "%d %lf %lf %lf %lf", &it[i], &cc[i], &ang, &aa[i], &amin) == 5;
    fclose(p);
    if (!ok) { fprintf(stderr, "kb2d.par: parameters missing or not numeric\n"); return 1; }

    FILE *d = fopen(datafl, "r");
    if (!d) { fprintf(stderr, "data file %s not found\n", datafl); return 1; }
    int nvar = 0, n = 0, cap = 64;
    double *x = malloc(cap * sizeof *x), *y = malloc(cap * sizeof *y), *v = malloc(cap * sizeof *v);
    line(d, buf, sizeof buf);
    if (line(d, buf, sizeof buf)) nvar = atoi(buf);
    for (int i = 0; i < nvar; i++) line(d, buf, sizeof buf);
    while (line(d, buf, sizeof buf)) {
        double col[64]; int nc = 0; char *s = buf, *e;
        while (nc < 64) { double t = strtod(s, &e); if (e == s) break; col[nc++] = t; s = e; }
        if (nc < ix || nc < iy || nc < iv || col[iv - 1] < tmin || col[iv - 1] >= tmax) continue;
        if (n == cap) { cap *= 2; x = realloc(x, cap * sizeof *x); y = realloc(y, cap * sizeof *y); v = realloc(v, cap * sizeof *v); }
        x[n] = col[ix - 1]; y[n] = col[iy - 1]; v[n] = col[iv - 1]; n++;
    }
    fclose(d);

    FILE *o = fopen(outfl, "w");
    if (!o) { fprintf(stderr, "can't write %s\n", outfl); return 1; }
    fprintf(o, "KB2D estimates: x y estimate variance\n%d %d\n%f %f\n%f %f\n", nx, ny, xmn, ymn, xsiz, ysiz);
    double *dist = malloc((n + 1) * sizeof *dist), *a = malloc((size_t)(ndmax + 1) * (ndmax + 2) * sizeof *a);
    int *idx = malloc((n + 1) * sizeof *idx);
    double cmax = cova(0);
    for (int j = 0; j < ny; j++)
        for (int i = 0; i < nx; i++) {
            double xl = xmn + i * xsiz, yl = ymn + j * ysiz, est = -999, var = -999;
            int na = 0;
            for (int k = 0; k < n; k++) {
                dist[k] = hypot(x[k] - xl, y[k] - yl);
                if (dist[k] <= radius) idx[na++] = k;
            }
            dist_ = dist;
            qsort(idx, na, sizeof *idx, bydist);
            if (na > ndmax) na = ndmax;
            int neq = na + (ktype == 1);
            if (na >= ndmin && na > 0) {
                for (int r = 0; r < na; r++) {
                    for (int c = 0; c < na; c++) a[r * (neq + 1) + c] = cova(hypot(x[idx[r]] - x[idx[c]], y[idx[r]] - y[idx[c]]));
                    if (ktype == 1) { a[r * (neq + 1) + na] = 1; a[na * (neq + 1) + r] = 1; }
                    a[r * (neq + 1) + neq] = cova(dist[idx[r]]);
                }
                if (ktype == 1) { a[na * (neq + 1) + na] = 0; a[na * (neq + 1) + neq] = 1; }
                if (solve(a, neq)) {
                    est = ktype == 1 ? 0 : skmean;
                    var = cmax;
                    for (int r = 0; r < na; r++) {
                        double w = a[r * (neq + 1) + neq];
                        est += w * (ktype == 1 ? v[idx[r]] : v[idx[r]] - skmean);
                        var -= w * cova(dist[idx[r]]);
                    }
                    if (ktype == 1) var -= a[na * (neq + 1) + neq];
                }
            }
            fprintf(o, "%.3f %.3f %.4f %.4f\n", xl, yl, est, var);
        }
    fclose(o);
    free(x); free(y); free(v); free(dist); free(a); free(idx);
    return 0;
}

#ifndef LIBRARY
int main(void) { return KB2D_LANROLOR(); }
#endif
