#!/usr/bin/env python3
"""Writes bidi.bytes, the TextAsset that NBidi.UnicodeCharacterDataResolver reads, from
the Unicode Character Database (Debian's unicode-data package).

    python3 Resources/make_bidi.py [/usr/share/unicode]

Layout, as MagicTableGenerator.LoadMagicTables reads it (little-endian; a string is
.NET BinaryWriter's: 7-bit-encoded UTF-8 byte length, then the UTF-8):
  Int32 0xFFFF (the number of bidi bytes; read and dropped)
  0xFFFF bytes: the BidiCharacterType of U+0000..U+FFFE (unassigned: L)
  then five tables, each an Int32 count and its entries:
  categories     Int32 char, byte UnicodeGeneralCategory  (Cn left out: the default)
  decomposition  Int32 char, byte UnicodeDecompositionType (None left out)
  canonical      Int32 char, byte ccc number              (0 = NR left out)
  mapping        Int32 char, string: the mapping's characters, without its <tag>
  composition    string: a canonical decomposition, Int32 its composed char; only
                 BMP characters, and none that CompositionExclusions.txt, a singleton
                 or a non-starter decomposition keeps from composing.
Only BMP characters are keys (the reader keeps 16 bits of each); First/Last ranges are
expanded.
"""
import os, struct, sys

UCD = sys.argv[1] if len(sys.argv) > 1 else '/usr/share/unicode'
BIDI = 'L R AL EN ES ET AN CS NSM BN B S WS ON LRE LRO RLE RLO PDF LRI RLI FSI PDI'.split()
CATS = 'Lu Ll Lt Lm Lo Mn Mc Me Nd Nl No Pc Pd Ps Pe Pi Pf Po Sm Sc Sk So Zs Zl Zp Cc Cf Cs Co Cn'.split()
DECOMP = ['', 'canonical', 'compat', 'circle', 'final', 'font', 'fraction', 'initial', 'isolated',
          'medial', 'narrow', 'noBreak', 'small', 'square', 'sub', 'super', 'vertical', 'wide']

rows, first = {}, None
for line in open(os.path.join(UCD, 'UnicodeData.txt'), encoding='utf-8'):
    f = line.rstrip('\n').split(';')
    cp = int(f[0], 16)
    if f[1].endswith(', First>'):
        first = cp
        continue
    for c in range(first if f[1].endswith(', Last>') else cp, cp + 1):
        if c < 0xFFFF:
            rows[c] = f
    first = None

excluded = set()
for line in open(os.path.join(UCD, 'CompositionExclusions.txt'), encoding='utf-8'):
    line = line.split('#')[0].strip()
    if line:
        excluded.add(int(line, 16))

def string(s):
    data, n, out = s.encode('utf-8'), len(s.encode('utf-8')), b''
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80])
        n >>= 7
    return out + bytes([n]) + data

bidi = bytearray(0xFFFF)
cats, types, canon, mapping, compose = [], [], [], [], []
for c, f in sorted(rows.items()):
    bidi[c] = BIDI.index(f[4])
    key = struct.pack('<i', c)
    if f[2] != 'Cn':
        cats.append(key + bytes([CATS.index(f[2])]))
    if int(f[3]):
        canon.append(key + bytes([int(f[3])]))
    if not f[5]:
        continue
    parts = f[5].split()
    tag = parts.pop(0)[1:-1] if parts[0].startswith('<') else 'canonical'
    chars = ''.join(chr(int(p, 16)) for p in parts)
    types.append(key + bytes([DECOMP.index(tag)]))
    mapping.append(key + string(chars))
    if (tag == 'canonical' and len(chars) > 1 and c not in excluded and int(f[3]) == 0
            and all(ord(x) < 0xFFFF for x in chars) and int(rows.get(ord(chars[0]), f)[3]) == 0):
        compose.append(string(chars) + key)

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'bidi.bytes'), 'wb') as out:
    out.write(struct.pack('<i', 0xFFFF) + bidi)
    for table in (cats, types, canon, mapping, compose):
        out.write(struct.pack('<i', len(table)) + b''.join(table))
