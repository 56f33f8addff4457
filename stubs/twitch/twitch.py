"""Stand-in for Twitch's servers, which can't be reached here, on 127.0.0.1 only.

HTTP (--http-port): the v5 REST API below /kraken/, the chat badges below /badges/, generated
blank PNG pictures below /images/ and /static/ (emotes, cheer gems), the qualities of a live
stream for the Streamlink stand-in at /qualities/<channel>, and the update server at /update/.
IRC (--irc-port): Twitch's chat; capability requests, guest (justinfan...) and token log-ins,
JOIN, PRIVMSG relayed with the tags that Twitch adds to the channel's other clients, and PING.
Everything is answered from the JSON data file (--data), read again whenever it changes.
"""
import argparse
import io
import json
import os
import re
import socketserver
import struct
import threading
import time
import uuid
import zipfile
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

PAGE_LIMIT = 100


class Data:
    """The data file, read again when it has changed."""

    def __init__(self, path):
        self.path, self.mtime, self.data, self.lock = path, None, None, threading.Lock()

    def get(self):
        with self.lock:
            mtime = os.stat(self.path).st_mtime_ns
            if mtime != self.mtime:
                with open(self.path, encoding="utf-8") as f:
                    self.data, self.mtime = json.load(f), mtime
            return self.data

    def user(self, key, value):
        return next((u for u in self.get()["users"] if str(u[key]).lower() == str(value).lower()), None)


def png(width, height, name):
    """A blank PNG of the size, in a colour of its own for each name."""
    colour = bytes(96 + b % 128 for b in zlib.crc32(name.encode()).to_bytes(4, "big")[:3])
    raw = (b"\0" + colour * width) * height
    chunk = lambda kind, body: struct.pack(">I", len(body)) + kind + body + struct.pack(">I", zlib.crc32(kind + body))
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0)) \
        + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b"")


class ApiHandler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def base(self):
        return "http://127.0.0.1:%d/" % self.server.server_address[1]

    def image(self, name, size):
        return "%simages/%s-%dx%d.png" % (self.base(), name, size[0], size[1])

    def channel(self, u):
        c = u.get("channel", {})
        return {"_id": u["_id"], "name": u["name"], "display_name": u["display_name"], "logo": self.image("logo-" + u["name"], (300, 300)),
                "url": "https://www.twitch.tv/" + u["name"], "status": c.get("status"), "game": (u.get("stream") or {}).get("game"),
                "mature": c.get("mature"), "partner": c.get("partner", False), "language": c.get("language", "en"),
                "broadcaster_language": c.get("broadcaster_language", "en"), "views": c.get("views", 0), "followers": c.get("followers", 0),
                "created_at": u["created_at"], "updated_at": u["created_at"]}

    def stream(self, u):
        s = u["stream"]
        preview = {k: self.image("preview-" + u["name"], size) for k, size in (("small", (80, 45)), ("medium", (320, 180)), ("large", (640, 360)))}
        return {"_id": int(u["_id"]) * 10, "game": s["game"], "viewers": s["viewers"], "video_height": s["video_height"],
                "average_fps": s["average_fps"], "delay": 0, "created_at": s["created_at"], "is_playlist": False,
                "preview": preview, "channel": self.channel(u)}

    def user(self, u):
        return {k: u.get(k) for k in ("_id", "name", "display_name", "bio", "created_at")} | {
            "type": "user", "updated_at": u["created_at"], "logo": self.image("logo-" + u["name"], (300, 300))}

    def live(self, data):
        return sorted((u for u in data["users"] if u.get("stream")), key=lambda u: -u["stream"]["viewers"])

    def do_GET(self):
        data = self.server.data.get()
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        limit, offset = min(int(query.get("limit", 25)), PAGE_LIMIT), int(query.get("offset", 0))
        path = url.path.rstrip("/")
        users = lambda key, value: self.server.data.user(key, value)

        m = re.fullmatch(r"/images/(.+)-(\d+)x(\d+)\.png", path)
        if m:
            return self.reply(png(int(m[2]), int(m[3]), m[1]), "image/png")
        if path.startswith("/static/"):
            return self.reply(png(28, 28, path), "image/png")
        if path == "/kraken/games/top":
            games = []
            for g in data["games"]:
                streams = [u for u in self.live(data) if u["stream"]["game"] == g["name"]]
                box = {k: self.image("box-%s" % g["_id"], size) for k, size in (("small", (52, 72)), ("medium", (136, 190)), ("large", (272, 380)))}
                games.append({"game": {"_id": g["_id"], "name": g["name"], "box": box, "logo": box, "popularity": 0},
                              "viewers": sum(u["stream"]["viewers"] for u in streams), "channels": len(streams)})
            games.sort(key=lambda e: -e["viewers"])
            return self.json({"_total": len(games), "top": games[offset:offset + limit]})
        if path in ("/kraken/streams", "/kraken/search/streams"):
            streams = self.live(data)
            if "game" in query:
                streams = [u for u in streams if u["stream"]["game"] == query["game"]]
            if "channel" in query:
                streams = [u for u in streams if u["_id"] in query["channel"].split(",")]
            if "query" in query:
                q = query["query"].lower()
                streams = [u for u in streams if any(q in (t or "").lower() for t in (u["name"], u["display_name"], u["channel"].get("status"), u["stream"]["game"]))]
            return self.json({"_total": len(streams), "streams": [self.stream(u) for u in streams[offset:offset + limit]]})
        m = re.fullmatch(r"/kraken/streams/(\w+)", path)
        if m:
            u = users("_id", m[1])
            return self.json({"stream": self.stream(u) if u and u.get("stream") else None}) if u else self.error(404)
        if path == "/kraken/users":
            found = [self.user(u) for name in query.get("login", "").split(",") for u in [users("name", name)] if u]
            return self.json({"_total": len(found), "users": found})
        m = re.fullmatch(r"/kraken/users/(\w+)(/follows/channels)?", path)
        if m:
            u = users("_id", m[1])
            if not u:
                return self.error(404)
            if not m[2]:
                return self.json(self.user(u))
            follows = [{"created_at": u["created_at"], "notifications": False, "channel": self.channel(users("_id", i))} for i in u.get("follows", [])]
            return self.json({"_total": len(follows), "follows": follows[offset:offset + limit]})
        if path == "/kraken/chat/emoticon_images":
            sets = query.get("emotesets", "").split(",")
            return self.json({"emoticon_sets": {k: v for k, v in data["emoticon_sets"].items() if k in sets}})
        m = re.fullmatch(r"/badges/(global|channels/(\w+))/display", path)
        if m:
            sets = data["badges"]["global"] if not m[2] else data["badges"]["channels"].get(m[2], {})
            return self.json({"badge_sets": {name: {"versions": {v: {
                "image_url_%dx" % scale: self.image("badge-%s-%s" % (name, v), (18 * scale, 18 * scale)) for scale in (1, 2, 4)} | {
                "title": title, "description": title, "click_action": "none", "click_url": ""} for v, title in versions.items()}}
                for name, versions in sets.items()}})
        m = re.fullmatch(r"/qualities/(\w+)", path)
        if m:
            u = users("name", m[1])
            return self.json({"qualities": u["stream"]["qualities"]}) if u and u.get("stream") else self.error(404)
        if path == "/update":
            return self.reply(("%s\npackage.zip\n" % data["update"]["version"]).encode(), "text/plain")
        if path == "/update/package.zip":
            folder = os.path.join(os.path.dirname(os.path.abspath(self.server.data.path)), data["update"]["package"])
            archive = io.BytesIO()
            with zipfile.ZipFile(archive, "w") as z:
                for root, _, files in os.walk(folder):
                    for f in files:
                        z.write(os.path.join(root, f), os.path.relpath(os.path.join(root, f), folder))
            return self.reply(archive.getvalue(), "application/zip")
        self.error(404)

    def json(self, value):
        self.reply(json.dumps(value).encode(), "application/json")

    def error(self, status):
        self.send_response(status)
        self.send_header("Content-Length", "0")
        self.end_headers()

    def reply(self, body, kind):
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


class ChatServer(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True

    def __init__(self, address, data):
        super().__init__(address, ChatHandler)
        self.data, self.clients, self.lock = data, set(), threading.Lock()


class ChatHandler(socketserver.StreamRequestHandler):
    HOST = "tmi.twitch.tv"

    def send(self, line):
        try:
            self.wfile.write((line + "\r\n").encode("utf-8"))
        except OSError:
            pass

    def handle(self):
        self.nick, self.user, self.channels, token = None, None, set(), None
        for raw in self.rfile:
            line = raw.decode("utf-8", "replace").rstrip("\r\n")
            m = re.fullmatch(r"(?:@\S+ )?(?::\S+ )?([A-Z]+)(?: (.*))?", line)
            if not m:
                continue
            command, params = m[1], m[2] or ""
            if command == "CAP":
                self.send(":%s CAP * ACK :%s" % (self.HOST, params.split(":", 1)[-1]))
            elif command == "PASS":
                token = params.strip()
            elif command == "NICK":
                nick = params.strip().lower()
                user = self.server.data.user("name", nick)
                guest = token is None and re.fullmatch(r"justinfan\d+", nick)
                if not guest and not (user and token and token.removeprefix("oauth:") == user.get("token", "").removeprefix("oauth:")):
                    self.send(":%s NOTICE * :Error logging in" % self.HOST)
                    return
                self.nick, self.user = nick, None if guest else user
                for number, text in (("001", "Welcome, GLHF!"), ("002", "Your host is " + self.HOST), ("003", "This server is rather new"),
                                     ("004", "-"), ("375", "-"), ("372", "You are in a maze of twisty passages, all alike."), ("376", ">")):
                    self.send(":%s %s %s :%s" % (self.HOST, number, nick, text))
            elif command == "PING":
                self.send("PONG :" + self.HOST)
            elif command == "JOIN" and self.nick:
                channel = params.strip().lstrip("#").lower()
                self.channels.add(channel)
                with self.server.lock:
                    self.server.clients.add(self)
                self.send(":{0}!{0}@{0}.{1} JOIN #{2}".format(self.nick, self.HOST, channel))
                self.send(":{0}.{1} 353 {0} = #{2} :{0}".format(self.nick, self.HOST, channel))
                self.send(":{0}.{1} 366 {0} #{2} :End of /NAMES list".format(self.nick, self.HOST, channel))
                if self.user:
                    self.send("@badges=%s;color=%s;display-name=%s;emote-sets=%s;mod=0;subscriber=0;user-type= :%s USERSTATE #%s" % (
                        self.badges(channel), self.user.get("color", ""), self.user["display_name"], self.user.get("emote_sets", "0"), self.HOST, channel))
                self.send("@broadcaster-lang=;r9k=0;slow=0;subs-only=0 :%s ROOMSTATE #%s" % (self.HOST, channel))
            elif command == "PART":
                self.channels.discard(params.strip().lstrip("#").lower())
            elif command == "PRIVMSG" and self.user:
                target, _, text = params.partition(" :")
                self.relay(target.lstrip("#").lower(), text)
        with self.server.lock:
            self.server.clients.discard(self)

    def badges(self, channel):
        owner = self.server.data.user("name", channel)
        return "broadcaster/1" if owner is self.user else self.user.get("chat_badges", "")

    def relay(self, channel, text):
        emotes = {}
        for e in (e for s in self.server.data.get()["emoticon_sets"].values() for e in s):
            for word in re.finditer(r"\S+", text):
                if word[0] == e["code"]:
                    emotes.setdefault(e["id"], []).append("%d-%d" % (word.start(), word.end() - 1))
        owner = self.server.data.user("name", channel)
        tags = {"badges": self.badges(channel), "color": self.user.get("color", ""), "display-name": self.user["display_name"],
                "emotes": "/".join("%s:%s" % (i, ",".join(r)) for i, r in emotes.items()), "id": str(uuid.uuid4()), "mod": "0",
                "room-id": owner["_id"] if owner else "", "subscriber": "0", "tmi-sent-ts": str(int(time.time() * 1000)), "turbo": "0",
                "user-id": self.user["_id"], "user-type": ""}
        line = "@%s :{0}!{0}@{0}.%s PRIVMSG #%s :%s".format(self.nick) % (";".join("%s=%s" % t for t in tags.items()), self.HOST, channel, text)
        with self.server.lock:
            others = [c for c in self.server.clients if c is not self and channel in c.channels]
        for client in others:
            client.send(line)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json"))
    parser.add_argument("--http-port", type=int, default=8750)
    parser.add_argument("--irc-port", type=int, default=6667)
    args = parser.parse_args()
    data = Data(args.data)
    data.get()
    api = ThreadingHTTPServer(("127.0.0.1", args.http_port), ApiHandler)
    api.data = data
    chat = ChatServer(("127.0.0.1", args.irc_port), data)
    threading.Thread(target=chat.serve_forever, daemon=True).start()
    print("Twitch stand-in: http://127.0.0.1:%d/, chat on 127.0.0.1:%d" % (args.http_port, args.irc_port), flush=True)
    api.serve_forever()


if __name__ == "__main__":
    main()
