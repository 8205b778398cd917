#!/usr/bin/env python3
"""Stand-in for the page-rank and web-update sites, which can't be had here.

Listens on 127.0.0.1:PORT and answers as an HTTP proxy would, so the program's proxy setting
(or http_proxy) sends it these requests:
  http://www.google.com/search?...&features=Rank&q=info:ADDRESS  ->  Rank_1:0:N, with N read
      for ADDRESS from RANKS (tab-separated address and rank); an empty reply when it's missing
  http://www.crawler-vendor.example/webupdate.php?key=...        ->  VERSION
  anything else                                                  ->  502
Usage: standin.py PORT RANKS VERSION
"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, unquote

PORT, RANKS, VERSION = int(sys.argv[1]), sys.argv[2], sys.argv[3]


def ranks():
    with open(RANKS, encoding="utf-8") as f:
        return dict(l.rstrip("\r\n").split("\t", 1) for l in f if "\t" in l)


class Proxy(BaseHTTPRequestHandler):
    def do_GET(self):
        u = urlsplit(self.path)
        if u.hostname == "www.google.com" and u.path == "/search" and "q=info:" in u.query:
            address = unquote(u.query.split("q=info:", 1)[1])
            rank = ranks().get(address)
            self.reply(200, "" if rank is None else "Rank_1:0:" + rank.strip() + "\n")
        elif u.hostname == "www.crawler-vendor.example" and u.path == "/webupdate.php":
            self.reply(200, VERSION)
        else:
            self.reply(502, "no such site here")

    def reply(self, status, text):
        body = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", PORT), Proxy).serve_forever()
