#!/usr/bin/env python3
"""Writes the race's missing art as blank placeholders: the colour-mapped TGA files (.bytes) that CHorse and
CJockey read through TGAImage for their palettes and index textures. Each is an 8-bit colour-mapped TGA of
one pixel with a palette of 256 black 24-bit entries, the palette size the code copies (CHorse.PALETTE_SIZE,
CJockey.PALETTE_SIZE). Paths: every coat colour (HorseTable EquineCoatColor 0-15: colour group /4,
shade %4), blaze (Meteor 0-8), leg marking (VantageType 0-3), saddle number (1-18), jockey wear and sleeve
type (0-9).  usage: python3 Resources/character/build_placeholders.py"""
import os, struct

ROOT = os.path.dirname(os.path.abspath(__file__))
TGA = struct.pack('<BBBHHBHHHHBB', 0, 1, 1, 0, 256, 24, 0, 0, 1, 1, 8, 0) + bytes(256 * 3) + bytes(1)

paths = ['uma/tga/clut/uma_nuno_color', 'uma/tga/clut/uma_number',
         'uma/tga/gsp_uma_evnt/clut/number/uma_nuno_color', 'uma/tga/gsp_uma_evnt/clut/number/uma_number',
         'uma/tga/gsp_uma_evnt/base/uma_tail', 'uma/tga/gsp_uma_evnt/base/uma_mane', 'uma/tga/gsp_uma_evnt/base/uma_name',
         'jockey/clut/jky_hair_clt', 'jockey/clut/jky_pants_clt', 'jockey/tga/jky_face_boots_index']
paths += ['jockey/clut/jky_color_0%d_clt' % n for n in (1, 2)] + ['jockey/clut/jky_face0%d_clt' % n for n in range(3)]
# HorseTable.GetRaceTextureText of every coat colour ('' for the colours it does not name)
paths += ['uma/tga/uma_race_body/uma_race_%s_index' % t for t in ('', '00', '01', '10', '11', '12', '13', '20', '21', '30', '31', '32')]
groups = ['kage', 'kurige', 'aoge', 'asige']
for colour in range(16):
    c, s = colour // 4, colour % 4
    clut = 'uma/tga/gsp_uma_evnt/clut/%s/' % groups[c]
    paths += [clut + 'body/uma_body%d_%d' % (c, s), clut + 'hairs/uma_tail%d_%d' % (c, s)]
    paths += [clut + 'face/uma_face%d%d_%d' % (c, f, s) for f in range(9)]
    paths += [clut + '%s/uma_%s0%d_%d%d' % (leg, leg, c, s, v) for leg in ('fleg', 'bleg') for v in range(4)]
for c, g in enumerate(groups):
    tex = 'uma/tga/gsp_uma_evnt/tex/%s/' % g
    paths += [tex + 'body/uma_body%d' % c] + [tex + '%s/uma_%s%d%d' % (leg, leg, k, c) for leg in ('fleg', 'bleg') for k in (0, 1)]
    paths += [tex + 'face/uma_face%d%d%s' % (c, f, e) for f in range(9) for e in ('', '_0')]
for n in range(1, 19):
    paths += ['uma/tga/number/uma_number%02d_index' % n, 'uma/tga/gsp_uma_evnt/tex/number/uma_number%02d' % n]
for w in range(10):
    paths += ['jockey/tga/for_race/jky_race_body%03d_index' % w, 'jockey/tga/for_event/jky_body%03d_index' % w,
              'jockey/tga/for_event/jky_arm%02d_index' % w]

for p in paths:
    f = os.path.join(ROOT, p + '.bytes')
    os.makedirs(os.path.dirname(f), exist_ok=True)
    with open(f, 'wb') as out:
        out.write(TGA)
print(len(paths), 'placeholders')
