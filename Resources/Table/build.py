#!/usr/bin/env python3
"""Builds the master tables: each json/<path>.json becomes <path>.bytes (MessagePack) beside this script,
as BaseTable.Load(path, true) reads them: { "<NameTable>": { "record": [ { "<Col>": value, ... }, ... ] } }.
usage: python3 Resources/Table/build.py"""
import json, os, struct

def pack(v, out):
    if v is None:
        out.append(0xc0)
    elif v is True or v is False:
        out.append(0xc3 if v else 0xc2)
    elif isinstance(v, int):
        if 0 <= v < 0x80: out.append(v)
        elif -32 <= v < 0: out.append(v & 0xff)
        elif 0 <= v < 1 << 8: out += b'\xcc' + struct.pack('>B', v)
        elif 0 <= v < 1 << 16: out += b'\xcd' + struct.pack('>H', v)
        elif 0 <= v < 1 << 32: out += b'\xce' + struct.pack('>I', v)
        elif 0 <= v: out += b'\xcf' + struct.pack('>Q', v)
        elif -(1 << 7) <= v: out += b'\xd0' + struct.pack('>b', v)
        elif -(1 << 15) <= v: out += b'\xd1' + struct.pack('>h', v)
        elif -(1 << 31) <= v: out += b'\xd2' + struct.pack('>i', v)
        else: out += b'\xd3' + struct.pack('>q', v)
    elif isinstance(v, float):
        out += b'\xcb' + struct.pack('>d', v)
    elif isinstance(v, str):
        b = v.encode('utf-8')
        n = len(b)
        if n < 32: out.append(0xa0 | n)
        elif n < 1 << 8: out += b'\xd9' + struct.pack('>B', n)
        elif n < 1 << 16: out += b'\xda' + struct.pack('>H', n)
        else: out += b'\xdb' + struct.pack('>I', n)
        out += b
    elif isinstance(v, list):
        n = len(v)
        if n < 16: out.append(0x90 | n)
        elif n < 1 << 16: out += b'\xdc' + struct.pack('>H', n)
        else: out += b'\xdd' + struct.pack('>I', n)
        for x in v: pack(x, out)
    elif isinstance(v, dict):
        n = len(v)
        if n < 16: out.append(0x80 | n)
        elif n < 1 << 16: out += b'\xde' + struct.pack('>H', n)
        else: out += b'\xdf' + struct.pack('>I', n)
        for k, x in v.items():
            pack(k, out)
            pack(x, out)
    else:
        raise TypeError('cannot pack %r' % (v,))

def main():
    here = os.path.dirname(os.path.abspath(__file__))
    src = os.path.join(here, 'json')
    count = 0
    for folder, _, files in sorted(os.walk(src)):
        for name in sorted(files):
            if not name.endswith('.json'):
                continue
            with open(os.path.join(folder, name), encoding='utf-8') as f:
                data = json.load(f)
            out = bytearray()
            pack(data, out)
            target = os.path.join(here, os.path.relpath(folder, src), name[:-5] + '.bytes')
            os.makedirs(os.path.dirname(target), exist_ok=True)
            with open(target, 'wb') as f:
                f.write(out)
            count += 1
    print('%d tables built' % count)

if __name__ == '__main__':
    main()
