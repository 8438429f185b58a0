#!/usr/bin/env python3
"""Stand-in for the servers that the code reaches by name, run on this machine (stubs/setup.sh
points the names here and makes Mono trust the certificate). It answers on http (80) and https (443):

- the danmaku server, comment.bilibili.com: /CID.xml is that cid's comments from the data file as
  danmaku XML (<i><d p="time,mode,size,colour">text</d>...</i>); an unknown cid is a missing page;
- the update server, transfer.example: /update/FFMPEGMD5/... is the MD5 of the ffmpeg file, read
  from that file at each request.

Usage: python3 stubs/server.py --data comments.json --ffmpeg FILE
comments.json maps each cid to its comments: {"12345": [[time, mode, size, colour, "text"], ...]}
It prints "ready" once it listens.
"""
import argparse
import hashlib
import json
import os
import re
import ssl
import threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

CERT_DIR = "/var/lib/stub-servers"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        host = self.headers.get("Host", "").split(":")[0]
        cid = re.fullmatch(r"/(\d+)\.xml", self.path)
        if host == "comment.bilibili.com" and cid and cid.group(1) in self.server.comments:
            root = ET.Element("i")
            ET.SubElement(root, "chatid").text = cid.group(1)
            for time, mode, size, colour, text in self.server.comments[cid.group(1)]:
                ET.SubElement(root, "d", p="%s,%d,%d,%d" % (time, mode, size, colour)).text = text
            self.answer(200, "text/xml", ET.tostring(root, encoding="utf-8", xml_declaration=True))
        elif host == "transfer.example" and self.path.startswith("/update/FFMPEGMD5/") and self.server.ffmpeg:
            with open(self.server.ffmpeg, "rb") as f:
                self.answer(200, "text/plain", hashlib.md5(f.read()).hexdigest().upper().encode())
        else:
            self.answer(404, "text/plain", b"not found")

    def answer(self, code, kind, body):
        self.send_response(code)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--data", help="JSON file: cid -> [[time, mode, size, colour, text], ...]")
    parser.add_argument("--ffmpeg", help="the ffmpeg file whose MD5 the update server publishes")
    args = parser.parse_args()
    comments = {}
    if args.data:
        with open(args.data, encoding="utf-8") as f:
            comments = json.load(f)
    servers = [ThreadingHTTPServer(("127.0.0.1", port), Handler) for port in (80, 443)]
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(os.path.join(CERT_DIR, "server.crt"), os.path.join(CERT_DIR, "server.key"))
    servers[1].socket = context.wrap_socket(servers[1].socket, server_side=True)
    for server in servers:
        server.comments, server.ffmpeg = comments, args.ffmpeg
        threading.Thread(target=server.serve_forever, daemon=True).start()
    print("ready", flush=True)
    threading.Event().wait()


if __name__ == "__main__":
    main()
