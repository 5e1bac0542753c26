#!/usr/bin/env python3
"""Stand-in for the update server that AutoUpdater posts its software list to.

Not the real server: a small local replacement for trying and testing the program.
  POST /check     form field "software": JSON list of {"name", "client_version"}.
                  Answers the URL of /updates listing the programs whose client_version
                  is older than the catalogue's newest, or an empty body when none is.
  GET  /updates   page of those programs, the sent and the newest version of each.
  GET  /          portal page: the catalogue.
The catalogue is catalogue.csv beside this file (name, newest version).
Usage: python3 update_server.py [port]   (port 8642 by default, on localhost)
"""
import csv
import html
import json
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, parse_qsl, urlencode, urlsplit

CATALOGUE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "catalogue.csv")


def load_catalogue():
    with open(CATALOGUE, newline="", encoding="utf-8") as f:
        return {row["name"].lower(): (row["name"], row["version"]) for row in csv.DictReader(f)}


def version_key(version):
    """Numbers of a version: '1.10' > '1.9', '2' == '2.0'; a part's text after its digits is ignored."""
    parts = [int(m.group()) if m else 0 for m in (re.match(r"\d+", p.strip()) for p in version.split("."))]
    while parts and parts[-1] == 0:
        parts.pop()
    return parts


def outdated(pairs):
    """(name, sent version, newest version) for each sent program older than the catalogue's."""
    catalogue = load_catalogue()
    result = []
    for name, version in pairs:
        known = catalogue.get(name.lower())
        if known and version_key(version) < version_key(known[1]):
            result.append((known[0], version, known[1]))
    return result


def page(title, rows):
    body = "".join("<tr>" + "".join(f"<td>{html.escape(c)}</td>" for c in row) + "</tr>" for row in rows)
    return f"<html><head><meta charset='utf-8'><title>{title}</title></head><body><h1>{title}</h1><table>{body}</table></body></html>"


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, text, kind="text/html"):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", kind + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        if urlsplit(self.path).path != "/check":
            return self.reply(404, "not found", "text/plain")
        form = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"))
        try:
            software = json.loads(form["software"][0])
            pairs = [(s["name"], s["client_version"]) for s in software]
        except (KeyError, ValueError, TypeError):
            return self.reply(400, "bad software list", "text/plain")
        older = outdated(pairs)
        url = f"http://{self.headers['Host']}/updates?{urlencode([(n, v) for n, v, _ in older])}" if older else ""
        self.reply(200, url, "text/plain")

    def do_GET(self):
        parts = urlsplit(self.path)
        if parts.path == "/":
            self.reply(200, page("Catalogue", sorted(load_catalogue().values())))
        elif parts.path == "/updates":
            self.reply(200, page("Updates", outdated(parse_qsl(parts.query))))
        else:
            self.reply(404, "not found", "text/plain")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8642
    ThreadingHTTPServer(("localhost", port), Handler).serve_forever()
