# Stand-in for Streamlink, the Python program that Clitch runs as
# Streamlink/Python/python.exe Streamlink/Streamlink/Streamlink.py. It asks the Twitch stand-in
# (TWITCH_STANDIN_URL) which qualities a live channel has, and for --player-external-http it
# serves a generated stream of the chosen quality on 127.0.0.1: moving bars with a tone as an
# uncompressed AVI, or the tone alone as WAV for the "audio" quality.
import json
import math
import os
import struct
import sys
import threading
import time
import urllib.error
import urllib.parse
import urllib.request
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

VERSION = "0.14.2"
STANDIN_URL = os.environ.get("TWITCH_STANDIN_URL", "http://127.0.0.1:8750/")
SIZES = {"source": (640, 360), "high": (480, 270), "medium": (320, 180), "low": (256, 144), "mobile": (160, 90)}
FPS = 10
RATE = 22050


def log(level, text):
    print("[cli][%s] %s" % (level, text), flush=True)


def channel_of(url):
    return url.rstrip("/").split("/")[-1].lower()


def get_streams(url):
    """The qualities of the channel's live stream with their video sizes, or an error text."""
    try:
        with urllib.request.urlopen(urllib.parse.urljoin(STANDIN_URL, "qualities/" + urllib.parse.quote(channel_of(url)))) as reply:
            qualities = json.load(reply)["qualities"]
    except urllib.error.HTTPError:
        return None, "No playable streams found on this URL: " + url
    except OSError as error:
        return None, "Unable to open URL: %s (%s)" % (url, error)
    streams = {q: SIZES.get(q) for q in qualities}
    video = [q for q in SIZES if q in streams]
    if video:
        streams["worst"], streams["best"] = streams[video[-1]], streams[video[0]]
    return streams, None


def tone(samples, start):
    return b"".join(struct.pack("<h", int(6000 * math.sin(2 * math.pi * 440 * (start + i) / RATE))) for i in range(samples))


def chunk(fourcc, data):
    return fourcc + struct.pack("<I", len(data)) + data + (b"\0" if len(data) % 2 else b"")


def avi_header(width, height):
    frame_size = width * height * 3
    avih = struct.pack("<14I", 1000000 // FPS, frame_size * FPS + RATE * 2, 0, 0x100, 0, 0, 2, frame_size, width, height, 0, 0, 0, 0)
    vids = chunk(b"strh", b"vidsDIB " + struct.pack("<IHHIIIIIIiI4h", 0, 0, 0, 0, 1, FPS, 0, 0, frame_size, -1, 0, 0, 0, width, height)) \
        + chunk(b"strf", struct.pack("<IiiHHIIiiII", 40, width, height, 1, 24, 0, frame_size, 0, 0, 0, 0))
    auds = chunk(b"strh", b"auds" + struct.pack("<IIHHIIIIIIiI4h", 0, 0, 0, 0, 0, 2, RATE * 2, 0, 0, RATE * 2, -1, 2, 0, 0, 0, 0)) \
        + chunk(b"strf", struct.pack("<HHIIHHH", 1, 1, RATE, RATE * 2, 2, 16, 0))
    hdrl = chunk(b"avih", avih) + chunk(b"LIST", b"strl" + vids) + chunk(b"LIST", b"strl" + auds)
    # Sizes of a stream without end: the demuxer reads on until the connection closes.
    return b"RIFF" + struct.pack("<I", 0x7FFFFFF0) + b"AVI " + chunk(b"LIST", b"hdrl" + hdrl) + b"LIST" + struct.pack("<I", 0x7FFFFF00) + b"movi"


def frame(width, height, number):
    background = bytes((40 + number * 3 % 80, 20, 60 + number % 60)) * width
    bar = width // 8
    x = number * 4 % (width - bar)
    row = background[:x * 3] + b"\xff\xc0\x80" * bar + background[(x + bar) * 3:]
    return row * height


class StreamHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        size = self.server.size
        log("info", "Got HTTP request from " + self.headers.get("User-Agent", "a player"))
        self.send_response(200)
        self.send_header("Content-Type", "video/x-msvideo" if size else "audio/x-wav")
        self.end_headers()
        try:
            if size:
                self.wfile.write(avi_header(*size))
            else:
                self.wfile.write(b"RIFF" + struct.pack("<I", 0x7FFFFFF0) + b"WAVEfmt " + struct.pack("<IHHIIHH", 16, 1, 1, RATE, RATE * 2, 2, 16)
                                 + b"data" + struct.pack("<I", 0x7FFFFFC0))
            started, number = time.time(), 0
            while True:
                samples = tone(RATE // FPS, number * (RATE // FPS))
                self.wfile.write(chunk(b"00db", frame(size[0], size[1], number)) + chunk(b"01wb", samples) if size else samples)
                number += 1
                time.sleep(max(0, started + number / FPS - time.time()))
        except OSError:
            pass

    def log_message(self, format, *args):
        pass


def main(args):
    if "--version" in args:
        print("Streamlink.exe " + VERSION, flush=True)
        return 0
    positional = [a for i, a in enumerate(args) if not a.startswith("-") and (i == 0 or args[i - 1] not in ("-l", "--loglevel", "--http-header"))]
    url = positional[0]
    streams, error = get_streams(url)
    if "-j" in args or "--json" in args:
        print(json.dumps({"error": error} if error else {"plugin": "twitch", "streams": {q: {"type": "hls"} for q in streams}}), flush=True)
        return 1 if error else 0
    log("info", "Found matching plugin twitch for URL " + url)
    if error:
        print("error: " + error, flush=True)
        return 1
    quality = positional[1] if len(positional) > 1 else "best"
    if quality not in streams:
        print("error: The specified stream(s) '%s' could not be found" % quality, flush=True)
        return 1
    log("info", "Available streams: " + ", ".join(streams))
    server = ThreadingHTTPServer(("127.0.0.1", 0), StreamHandler)
    server.size = streams[quality]
    log("info", "Starting player: external HTTP server")
    log("info", "Opening stream: %s (hls)" % quality)
    log("info", "Starting server, access with one of:")
    log("info", " http://127.0.0.1:%d/" % server.server_address[1])
    server.serve_forever()


if __name__ == "__main__":
    sys.exit(main(sys.argv[1:]))
