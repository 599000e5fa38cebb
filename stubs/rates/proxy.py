# Stand-in for the two rate pages MoneyConvert reads, the bank quote page
# http://www.boc.cn/sourcedb/whpj/ and the daily euro reference feed
# http://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml, which can't be reached here.
# A tiny HTTP proxy on 127.0.0.1: runs point the standard http_proxy setting at it, and it answers
# those two addresses from the files beside it (our own rates) and every other one with 404.
import http.server
import os
import sys

here = os.path.dirname(os.path.abspath(__file__))
pages = {
    "http://www.boc.cn/sourcedb/whpj/": ("whpj.html", "text/html; charset=utf-8"),
    "http://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml": ("eurofxref-daily.xml", "text/xml"),
}


class Proxy(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path not in pages:
            self.send_error(404)
            return
        name, content_type = pages[self.path]
        with open(os.path.join(here, name), "rb") as page:
            body = page.read()
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Proxy).serve_forever()
