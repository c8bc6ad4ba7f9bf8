# Stand-in for the outside QR page server that GlafService reads: any path serves the query's page parameters.
import json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

class Page(BaseHTTPRequestHandler):
    def do_GET(self):
        q = {k: v[0] for k, v in parse_qs(urlparse(self.path).query).items() if k in ("id", "devicename", "device_type", "operation_staff")}
        self.send_response(200)
        self.end_headers()
        if "id" in q: self.wfile.write(f"<script>var pageParameters = {json.dumps(q)},pageLevel, pageed,isWeighting,mtValidate;</script>".encode())

HTTPServer(("127.0.0.1", int((sys.argv + ["8081"])[1])), Page).serve_forever()
