#!/usr/bin/env python3
"""Stand-in for the print host (the web server wxprint logs in to), not the real one.

    python3 stubs/printhost.py PORT DATADIR

Bound to 127.0.0.1. Machines are kept in DATADIR/machines.json: {"<ID>": {"user", "token", "adgroup"}}.
  POST /mlogin.php   printerid=<user>.<ID>&token=<key>: unknown ID -> empty answer; wrong user or key
                     -> an error line; right -> url:"...",clientver:"<N>",adgroup:"<g>", N the highest
                     DATADIR/soft/<N>/client.zip (0 if none)
  POST /mjoin.php    user=<account>: registers a new machine -> printerid:"<ID>",token:"<key>"
  GET  /upload/<file>, /soft/<N>/client.zip   files of DATADIR (404 when missing)
  GET  /index.php    a small terminal page naming the printer and the user
"""
import html
import json
import os
import secrets
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PORT = int(sys.argv[1])
DATADIR = sys.argv[2]
MACHINES = os.path.join(DATADIR, "machines.json")
lock = threading.Lock()


def load_machines():
    if not os.path.exists(MACHINES):
        return {}
    with open(MACHINES, encoding="utf-8") as f:
        return json.load(f)


def client_version():
    soft = os.path.join(DATADIR, "soft")
    versions = [int(n) for n in os.listdir(soft) if n.isdigit()
                and os.path.isfile(os.path.join(soft, n, "client.zip"))] if os.path.isdir(soft) else []
    return max(versions, default=0)


def mlogin(form):
    user, _, machine_id = form.get("printerid", "").rpartition(".")
    machine = load_machines().get(machine_id)
    if machine is None:
        return ""
    if machine["user"] != user or machine["token"] != form.get("token", ""):
        return "登录账号或机器秘钥错误"
    return 'url:"http://127.0.0.1:%d/index.php?printerid=%s&user=",clientver:"%d",adgroup:"%s"' % (
        PORT, machine_id, client_version(), machine.get("adgroup", ""))


def mjoin(form):
    user = form.get("user", "")
    if not user:
        return "必须输入登录账号"
    with lock:
        machines = load_machines()
        machine_id = str(max([int(i) for i in machines if i.isdigit()], default=1000) + 1)
        token = secrets.token_hex(8)
        machines[machine_id] = {"user": user, "token": token, "adgroup": "1"}
        with open(MACHINES, "w", encoding="utf-8") as f:
            json.dump(machines, f, ensure_ascii=False, indent=1)
    return 'printerid:"%s",token:"%s"' % (machine_id, token)


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body, content_type="text/plain; charset=utf-8"):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        form = {k: v[0] for k, v in parse_qs(self.rfile.read(length).decode("utf-8"), keep_blank_values=True).items()}
        path = urlsplit(self.path).path
        if path == "/mlogin.php":
            self.answer(200, mlogin(form).encode("utf-8"))
        elif path == "/mjoin.php":
            self.answer(200, mjoin(form).encode("utf-8"))
        else:
            self.answer(404, b"not found")

    def do_GET(self):
        url = urlsplit(self.path)
        if url.path == "/index.php":
            query = {k: v[0] for k, v in parse_qs(url.query).items()}
            page = "<html><head><meta charset='utf-8'><title>打印终端</title></head><body><h1>打印终端 %s</h1><p>用户: %s</p></body></html>" % (
                html.escape(query.get("printerid", "")), html.escape(query.get("user", "")))
            self.answer(200, page.encode("utf-8"), "text/html; charset=utf-8")
            return
        parts = url.path.strip("/").split("/")
        if parts[0] in ("upload", "soft") and ".." not in parts:
            name = os.path.join(DATADIR, *parts)
            if os.path.isfile(name):
                with open(name, "rb") as f:
                    self.answer(200, f.read(), "application/octet-stream")
                return
        self.answer(404, b"not found")


if __name__ == "__main__":
    os.makedirs(DATADIR, exist_ok=True)
    ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
