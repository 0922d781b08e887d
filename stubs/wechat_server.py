"""Stand-in for the WeChat official-account API (api.weixin.qq.com) used by WeChatHelper.

Serves, on localhost at the port of WeChat:BaseAddress in Zentato.Inspection.Api/appsettings.json:
  GET  /cgi-bin/token?grant_type=client_credential&appid=..&secret=..  -> access_token for the AppId/AppSecret of the settings
  POST /cgi-bin/message/template/send?access_token=..                  -> checks and keeps a template message
  GET  /messages[?touser=openid]                                       -> the template messages kept so far (JSON list)
Errors are answered as WeChat does: HTTP 200 with {"errcode": n, "errmsg": ".."}.
"""
import json
import os
import secrets
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

SETTINGS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "Zentato.Inspection.Api", "appsettings.json")
with open(SETTINGS, encoding="utf-8-sig") as f:
    WECHAT = json.load(f)["WeChat"]
APP_ID, APP_SECRET = WECHAT["AppId"], WECHAT["AppSecret"]
PORT = urlparse(WECHAT["BaseAddress"]).port

TOKEN_LIFETIME = 7200
lock = threading.Lock()
tokens = {}      # access_token -> expiry (epoch seconds)
messages = []    # template messages received


def error(code, msg):
    return {"errcode": code, "errmsg": msg}


def issue_token(query):
    if query.get("grant_type") != "client_credential":
        return error(40002, "invalid grant_type")
    if query.get("appid") != APP_ID:
        return error(40013, "invalid appid")
    if query.get("secret") != APP_SECRET:
        return error(40125, "invalid appsecret")
    token = secrets.token_hex(32)
    with lock:
        tokens[token] = time.time() + TOKEN_LIFETIME
    return {"access_token": token, "expires_in": TOKEN_LIFETIME}


def send_template(query, body):
    token = query.get("access_token")
    if not token:
        return error(41001, "access_token missing")
    with lock:
        expiry = tokens.get(token)
    if expiry is None:
        return error(40001, "invalid credential, access_token is invalid or not latest")
    if expiry < time.time():
        return error(42001, "access_token expired")
    try:
        msg = json.loads(body.decode("utf-8"))
    except (UnicodeDecodeError, ValueError):
        return error(47001, "data format error")
    if not isinstance(msg, dict):
        return error(47001, "data format error")
    if not isinstance(msg.get("touser"), str) or not msg["touser"]:
        return error(40003, "invalid openid")
    if not isinstance(msg.get("template_id"), str) or not msg["template_id"]:
        return error(40037, "invalid template_id")
    data = msg.get("data")
    if not isinstance(data, dict) or not all(isinstance(v, dict) and isinstance(v.get("value"), str) for v in data.values()):
        return error(47001, "data format error")
    if not isinstance(msg.get("url", ""), str):
        return error(47001, "data format error")
    mini = msg.get("miniprogram")
    if mini is not None and (not isinstance(mini, dict) or not mini.get("appid")):
        return error(40013, "invalid appid")
    with lock:
        msgid = len(messages) + 1
        messages.append({"msgid": msgid, "touser": msg["touser"], "template_id": msg["template_id"],
                         "url": msg.get("url", ""), "miniprogram": mini, "data": data, "received": time.time()})
    return {"errcode": 0, "errmsg": "ok", "msgid": msgid}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # keep-alive, as the real API; every answer carries Content-Length

    def answer(self, status, payload):
        body = json.dumps(payload, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/cgi-bin/token":
            self.answer(200, issue_token(query))
        elif url.path == "/messages":
            with lock:
                found = [m for m in messages if "touser" not in query or m["touser"] == query["touser"]]
            self.answer(200, found)
        else:
            self.answer(404, error(-1, "not found"))

    def do_POST(self):
        url = urlparse(self.path)
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if url.path == "/cgi-bin/message/template/send":
            query = {k: v[0] for k, v in parse_qs(url.query).items()}
            self.answer(200, send_template(query, body))
        else:
            self.answer(404, error(-1, "not found"))

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
