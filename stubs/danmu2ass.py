#!/usr/bin/env python3
"""Stand-in for OrderExe\\danmu2ass.exe: writes a danmaku XML file's comments as ASS subtitles.

Called as Helper.GetAss does: danmu2ass.exe FILE.xml --pos-lock 1 --filter-config filter.txt
FILE.ass is written beside FILE.xml, one Dialogue line a comment from its time on: modes 1 to 3
scroll from right to left, mode 4 stands at the bottom and mode 5 at the top. --pos-lock is taken
and changes nothing: standing comments always keep their place. A comment that holds a line of the
filter file is left out; the file may be missing.
"""
import argparse
import os
import xml.etree.ElementTree as ET

WIDTH, HEIGHT, SECONDS = 1920, 1080, 8
HEADER = """[Script Info]
ScriptType: v4.00+
PlayResX: %d
PlayResY: %d

[V4+ Styles]
Format: Name, Fontname, Fontsize, PrimaryColour, SecondaryColour, OutlineColour, BackColour, Bold, Italic, Underline, StrikeOut, ScaleX, ScaleY, Spacing, Angle, BorderStyle, Outline, Shadow, Alignment, MarginL, MarginR, MarginV, Encoding
Style: Danmaku,sans-serif,25,&H00FFFFFF,&H00FFFFFF,&H00000000,&H00000000,0,0,0,0,100,100,0,0,1,1,0,7,0,0,0,1

[Events]
Format: Layer, Start, End, Style, Name, MarginL, MarginR, MarginV, Effect, Text
""" % (WIDTH, HEIGHT)


def ass_time(seconds):
    cs = int(round(seconds * 100))
    return "%d:%02d:%02d.%02d" % (cs // 360000, cs // 6000 % 60, cs // 100 % 60, cs % 100)


def dialogue(row, time, mode, size, colour, text):
    lane = row % (HEIGHT // size) * size
    if mode == 4:
        place = "\\an2\\pos(%d,%d)" % (WIDTH // 2, HEIGHT - lane)
    elif mode == 5:
        place = "\\an8\\pos(%d,%d)" % (WIDTH // 2, lane)
    else:
        place = "\\move(%d,%d,%d,%d)" % (WIDTH, lane, -len(text) * size, lane)
    bgr = "%02X%02X%02X" % (colour & 255, colour >> 8 & 255, colour >> 16 & 255)
    return "Dialogue: 0,%s,%s,Danmaku,,0,0,0,,{%s\\fs%d\\c&H%s&}%s\n" % (
        ass_time(time), ass_time(time + SECONDS), place, size, bgr, text.replace("\n", "\\N"))


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("xml")
    parser.add_argument("--pos-lock")
    parser.add_argument("--filter-config")
    args = parser.parse_args()
    path = args.xml.replace("\\", "/")
    words = []
    if args.filter_config and os.path.exists(args.filter_config):
        with open(args.filter_config, encoding="utf-8") as f:
            words = [line.strip() for line in f if line.strip()]
    comments = []
    for d in ET.parse(path).getroot().iter("d"):
        p = d.get("p").split(",")
        text = d.text or ""
        if not any(word in text for word in words):
            comments.append((float(p[0]), int(p[1]), int(p[2]), int(p[3]), text))
    with open(os.path.splitext(path)[0] + ".ass", "w", encoding="utf-8-sig") as f:
        f.write(HEADER)
        for row, comment in enumerate(sorted(comments, key=lambda c: c[0])):
            f.write(dialogue(row, *comment))


if __name__ == "__main__":
    main()
