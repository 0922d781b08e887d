"""Stand-in for the device data gateway (setting Fanyi:BaseAddress, http://localhost:5102/).

The real gateway is a server of field devices and can't be had here. This one keeps, in memory, every point
value it is sent, with its time, and answers from what it holds. Python 3 standard library only.

HTTP API (JSON bodies and answers, UTF-8):
  POST /boxes/{boxNo}/points
      body: one point or a list of points {"name": str, "value": any, "group": str?, "device": str?, "time": str?}
      ("time" in ISO 8601, default now). Each point is recorded. 201 {"recorded": n}; 400 if the body is not JSON
      or a point lacks "name" or "value".
  GET  /boxes/{boxNo}/points[?name=..&name=..][&group=..&group=..]
      the current (latest) value of each point of the box, filtered by the names and groups given:
      200 [{"name", "group", "value", "device", "time"}]; 404 if the box has never been sent a value.
  GET  /history?device=..|box=..[&name=..][&group=..][&start=ISO][&end=ISO]
      every value recorded for the device (or box), oldest first, same fields plus "box"; 400 without
      device and box.
"""
import json
import threading
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlparse

PORT = 5102
RECORDS = []  # dicts: box, name, group, value, device, time (ISO string)
LOCK = threading.Lock()


def parse_time(text):
    return datetime.fromisoformat(text.replace("Z", "+00:00")).replace(tzinfo=None)


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def box_of(self, path):
        parts = path.strip("/").split("/")
        if len(parts) == 3 and parts[0] == "boxes" and parts[2] == "points" and parts[1]:
            return unquote(parts[1])
        return None

    def do_POST(self):
        url = urlparse(self.path)
        box = self.box_of(url.path)
        if box is None:
            return self.answer(404, {"error": "unknown path"})
        try:
            body = json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)) or b"null")
            points = body if isinstance(body, list) else [body]
            if not all(isinstance(p, dict) and p.get("name") and "value" in p for p in points):
                raise ValueError("each point needs name and value")
            rows = [{"box": box, "name": p["name"], "group": p.get("group"), "value": p["value"],
                     "device": p.get("device"),
                     "time": (parse_time(p["time"]) if p.get("time") else datetime.now()).isoformat()}
                    for p in points]
        except ValueError as error:
            return self.answer(400, {"error": str(error)})
        with LOCK:
            RECORDS.extend(rows)
        self.answer(201, {"recorded": len(rows)})

    def do_GET(self):
        url = urlparse(self.path)
        query = parse_qs(url.query, keep_blank_values=True)
        names, groups = query.get("name"), query.get("group")

        def wanted(r):
            return (not names or r["name"] in names) and (not groups or (r["group"] or "") in groups)

        box = self.box_of(url.path)
        if box is not None:
            with LOCK:
                rows = [r for r in RECORDS if r["box"] == box]
            if not rows:
                return self.answer(404, {"error": "unknown box"})
            latest = {}
            for r in sorted(rows, key=lambda r: r["time"]):
                latest[(r["group"], r["name"])] = r
            return self.answer(200, [{k: r[k] for k in ("name", "group", "value", "device", "time")}
                                     for r in latest.values() if wanted(r)])
        if url.path.rstrip("/") == "/history":
            device, box = query.get("device", [None])[0], query.get("box", [None])[0]
            if not device and not box:
                return self.answer(400, {"error": "device or box required"})
            try:
                start = parse_time(query["start"][0]) if "start" in query else None
                end = parse_time(query["end"][0]) if "end" in query else None
            except ValueError as error:
                return self.answer(400, {"error": str(error)})
            with LOCK:
                rows = [r for r in RECORDS if (not device or r["device"] == device) and (not box or r["box"] == box)
                        and wanted(r) and (start is None or parse_time(r["time"]) >= start)
                        and (end is None or parse_time(r["time"]) <= end)]
            return self.answer(200, sorted(rows, key=lambda r: r["time"]))
        self.answer(404, {"error": "unknown path"})

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
