#!/usr/bin/env python3
"""Stand-in for the server owner's launcher backend on launcher.example and for the public-IP
service. Listens on 127.0.0.1:18080 and is used as the HTTP proxy for launcher.example; every
other host gets a plain ad page. Data comes from stubs/backend/; the whitelist and the saved
players live in memory and each change is printed."""
import json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "backend")
BASE = "/sistemler/launchersystem/launcher/"
KEY = "YOUR_API_KEY"
whitelist, players = {}, {}


def read(name):
    with open(os.path.join(DATA, name), "rb") as f:
        return f.read()


class Backend(BaseHTTPRequestHandler):
    def answer(self, body, status=200, kind="text/html; charset=utf-8", headers=()):
        body = body if isinstance(body, bytes) else body.encode()
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        for header in headers:
            self.send_header(*header)
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self, form=None):
        url = urlsplit(self.path)
        host = url.netloc or self.headers.get("Host", "")
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        query.update(form or {})
        name = url.path[len(BASE):] if url.path.startswith(BASE) else None
        key_ok = query.get("apikey") == KEY
        if url.path == "/ip":
            return self.answer(self.client_address[0], kind="text/plain")
        if not host.startswith("launcher.example"):
            return self.answer("<title>Reklam</title><h1>Reklam</h1><p>Sponsorumuzun sayfası.</p>")
        if name == "" and key_ok:
            page = read("index.html").decode()
            for name, value in json.loads(read("api.json")).items():
                page = page.replace("{%s}" % name, value)
            return self.answer(page)
        if name == "cache/%s/server.json" % KEY or (name == "api.php" and key_ok):
            return self.answer(read(os.path.basename(name).replace(".php", ".json")), kind="application/json")
        if name == "steam.php":
            player = json.loads(read("players.json")).get(query.get("steamid"))
            return self.answer(json.dumps(player), kind="application/json")
        if name in ("ipcheck.php", "ipsil.php", "savedatas.php") and key_ok:
            if name == "ipcheck.php":
                whitelist[query["ip"]] = query
            elif name == "ipsil.php":
                whitelist.pop(query["ip"], None)
            else:
                players[query["steamid"]] = query
            print(name, json.dumps(query, ensure_ascii=False), flush=True)
            return self.answer("ok", kind="text/plain")
        if name == "durum":
            return self.answer(json.dumps({"whitelist": whitelist, "players": players}), kind="application/json")
        if name and os.path.isfile(os.path.join(DATA, os.path.basename(name))):
            attachment = [("Content-Disposition", 'attachment; filename="%s"' % os.path.basename(name))]
            return self.answer(read(os.path.basename(name)), headers=attachment if "indir" in url.query else ())
        self.answer("not found", 404, "text/plain")

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        self.do_GET({k: v[0] for k, v in parse_qs(body).items()})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18080
    ThreadingHTTPServer(("127.0.0.1", port), Backend).serve_forever()
