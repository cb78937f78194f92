#!/usr/bin/env python3
"""Stand-in for the scan web service that ASP.AspManager.cAspManager calls (scan logs, activation
details, false-positive reports, samples, feedback). The real service can't be had here.

It receives what the client sends and keeps it: every call becomes a folder
<dir>/<NNNN>-<call name>/ holding call.txt (the call's name and its text arguments) and one file
per byte-array argument: bXml/bLogXml as <name>.gz (gzip, as sent) and <name>.xml (unpacked);
bFile under its sFileName. Each call is answered
<Response><Result>true</Result><sError></sError></Response>.

Start:  python3 stubs/aspmanager-server/server.py [--port 8731] [--dir DIR]
(DIR defaults to <temp>/aspmanager-server.)
It listens on 127.0.0.1 only; the default port matches cAspManager.DefaultUrl. Point the program
at another address with the appSettings key AspManager_Url (e.g. http://127.0.0.1:8731/AspManager.asmx).
"""
import argparse
import base64
import gzip
import itertools
import os
import tempfile
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

BINARY_ARGS = ("bXml", "bLogXml", "bFile")
ANSWER = b'<?xml version="1.0" encoding="utf-8"?><Response><Result>true</Result><sError></sError></Response>'


class Handler(BaseHTTPRequestHandler):
    counter = itertools.count(1)
    lock = threading.Lock()
    store = "received"

    def do_POST(self):
        length = int(self.headers.get("Content-Length", 0))
        body = self.rfile.read(length).decode("utf-8")
        call = urlsplit(self.path).path.rstrip("/").rsplit("/", 1)[-1] or "unnamed"
        args = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
        with Handler.lock:
            folder = os.path.join(Handler.store, "%04d-%s" % (next(Handler.counter), call))
            os.makedirs(folder)
        with open(os.path.join(folder, "call.txt"), "w", encoding="utf-8") as f:
            f.write("call=%s\npath=%s\n" % (call, self.path))
            for name, value in args.items():
                if name in BINARY_ARGS:
                    data = base64.b64decode(value)
                    f.write("%s=<%d bytes>\n" % (name, len(data)))
                    if name == "bFile":
                        fname = os.path.basename(args.get("sFileName", "").replace("\\", "/")) or "sample.bin"
                        open(os.path.join(folder, fname), "wb").write(data)
                    else:
                        open(os.path.join(folder, name + ".gz"), "wb").write(data)
                        open(os.path.join(folder, name + ".xml"), "wb").write(gzip.decompress(data))
                else:
                    f.write("%s=%s\n" % (name, value))
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(ANSWER)))
        self.end_headers()
        self.wfile.write(ANSWER)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8731)
    parser.add_argument("--dir", default=os.path.join(tempfile.gettempdir(), "aspmanager-server"))
    options = parser.parse_args()
    Handler.store = options.dir
    os.makedirs(options.dir, exist_ok=True)
    Handler.counter = itertools.count(len(os.listdir(options.dir)) + 1)
    server = ThreadingHTTPServer(("127.0.0.1", options.port), Handler)
    print("listening on http://127.0.0.1:%d/, keeping calls in %s" % (options.port, options.dir), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
