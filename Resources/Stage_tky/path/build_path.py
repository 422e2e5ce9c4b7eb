#!/usr/bin/env python3
"""Builds the race paths that CPathData reads: path_tky.bytes of Tokyo (KeibajyoTable IdentificationID "TKY")
and ../../Stage_nky/path/path_nky.bytes of Nakayama ("NKY").

Tokyo is a flat left-handed oval of 2000 m, Nakayama a flat right-handed one of 1670 m (its 310 m home
straight): first turn, back straight, final turn, home straight ending at the goal. The race link list of
course c is at index 2 + c - the course offset (Keibajo CourseOffset, 0 for both): Tokyo's 1600 m, 2400 m
(run as the 1800 m digest), 1600 m dirt; Nakayama's 2000 m (run as the 1600 m digest).

Layout (little-endian int32; lengths and coordinates are metres * 1e6, as CPathData.PATH_ItoF reads them):
  [0] byte offset of the link block, [1]/[2] byte offset of the section block (turf/dirt)
  section block: [0] byte offset of the count, [1..n] byte offset of each section, [n+1] count,
                 then each section: length, curve (1 = straight), 4 bezier points (x, z), 201 spline, 101 height
  link block: [0]/[1] byte offset of the goal list (turf/dirt), [2 + c] byte offset of course c's race list;
              goal list: head, section numbers, 255, then temporary fences: count, 255, 255
              race list: start offset, section numbers, 255, then fence change distance, 255, 255
"""
import math, struct, os

IDIV, HDIV = 201, 101

def bezier(p, t):
    u = 1 - t
    return tuple(u*u*u*p[0][k] + 3*u*u*t*p[1][k] + 3*u*t*t*p[2][k] + t*t*t*p[3][k] for k in (0, 1))

def spline(p, straight):
    if straight:
        return [i / (IDIV - 1) for i in range(IDIV)]
    # bezier parameter at each even fraction of the arc length
    ts = [i / 2000 for i in range(2001)]
    pts = [bezier(p, t) for t in ts]
    acc = [0.0]
    for a, b in zip(pts, pts[1:]):
        acc.append(acc[-1] + math.dist(a, b))
    out, j = [], 0
    for i in range(IDIV):
        s = acc[-1] * i / (IDIV - 1)
        while j < len(acc) - 2 and acc[j + 1] < s:
            j += 1
        f = 0 if acc[j + 1] == acc[j] else (s - acc[j]) / (acc[j + 1] - acc[j])
        out.append(min(1.0, ts[j] + (ts[j + 1] - ts[j]) * f))
    return out

def line(a, b):
    return [a, tuple(a[k] + (b[k] - a[k]) / 3 for k in (0, 1)), tuple(a[k] + (b[k] - a[k]) * 2 / 3 for k in (0, 1)), b]

def i6(v):
    return int(round(v * 1000000))

def build(out, STRAIGHT, TURN, s, runs):
    """s: 1 turns left, -1 right (x mirrored); runs: the distance run on each course's race list"""
    R = TURN / math.pi
    K = 4 / 3 * R
    sections = [  # (length, curve, control points)
        (TURN, 0.95, [(s*R, 0), (s*R, K), (-s*R, K), (-s*R, 0)]),                                         # first turn
        (STRAIGHT, 1.0, line((-s*R, 0), (-s*R, -STRAIGHT))),                                              # back straight
        (TURN, 0.95, [(-s*R, -STRAIGHT), (-s*R, -STRAIGHT - K), (s*R, -STRAIGHT - K), (s*R, -STRAIGHT)]),  # final turn
        (STRAIGHT, 1.0, line((s*R, -STRAIGHT), (s*R, 0))),                                                # home straight to the goal
    ]

    sect_data = []
    for length, curve, p in sections:
        d = [i6(length), i6(curve)]
        for x, z in p:
            d += [i6(x), i6(z)]
        d += [i6(v) for v in spline(p, curve == 1.0)]
        d += [0] * HDIV
        assert len(d) == 312
        sect_data.append(d)

    n = len(sect_data)
    sect_block = [4 * (n + 1)] + [4 * (n + 2 + 312 * k) for k in range(n)] + [n]
    for d in sect_data:
        sect_block += d

    PAD = [0] * 128
    goal = [0] + list(range(n)) + [255] + [0, 255, 255] + PAD
    def race_list(run):
        return [i6(TURN - (run - STRAIGHT - TURN - STRAIGHT))] + list(range(n)) + [255] + [0, 255, 255] + PAD

    races = [race_list(run) for run in runs]
    heads = 2 + len(races)
    link_block = [4 * heads, 4 * heads] + [4 * (heads + len(goal) + sum(len(r) for r in races[:k])) for k in range(len(races))] + goal + sum(races, [])

    header = 3
    values = [4 * header, 4 * (header + len(link_block)), 4 * (header + len(link_block))] + link_block + sect_block
    os.makedirs(os.path.dirname(out), exist_ok=True)
    with open(out, 'wb') as f:
        f.write(struct.pack('<%di' % len(values), *values))
    print(out, len(values), 'ints')

here = os.path.dirname(os.path.abspath(__file__))
# Tokyo's courses 0, 1 and 2 (Course rows by course offset 0): 1600 m, 2400 m (run as the 1800 m digest,
# CRsRaceInitData.GetRunDist) and the 1600 m dirt
build(os.path.join(here, 'path_tky.bytes'), 525.0, 475.0, 1, [1600, 1800, 1600])
# Nakayama's course 0 (Course row 0, 2000 m turf): run as the 1600 m digest
build(os.path.join(here, '..', '..', 'Stage_nky', 'path', 'path_nky.bytes'), 310.0, 525.0, -1, [1600])
