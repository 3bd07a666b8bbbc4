# A plain stand-in for the QQ and Sina sign-in services, for local runs: python3 threelogin.py PORT
# It answers on 127.0.0.1 the calls of WebLogin.Three.QQ and WebLogin.Three.Sina. Its sign-in page
# asks only for a user name; the code and the token carry that name, and the user's id is a hash
# of it, so the same name is always the same user.
import hashlib
import html
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlencode, urlsplit

FORM = """<!DOCTYPE html>
<html><head><meta charset="utf-8"><title>{title}</title></head><body>
<h1>{title}</h1><p>{message}</p>
<form method="post">
<input type="hidden" name="redirect_uri" value="{redirect_uri}">
<input type="hidden" name="state" value="{state}">
<label>User name <input name="username"></label>
<input type="submit" value="Sign in">
</form></body></html>"""


def carry(prefix, name):
    return prefix + name.encode("utf-8").hex()


def name_of(prefix, value):
    """The user name carried by a code or token, or None."""
    try:
        if value.startswith(prefix) and len(value) > len(prefix):
            return bytes.fromhex(value[len(prefix):]).decode("utf-8")
    except ValueError:
        pass
    return None


def qq_openid(name):
    return hashlib.md5(name.encode("utf-8")).hexdigest().upper()


def sina_uid(name):
    return str(int(hashlib.md5(name.encode("utf-8")).hexdigest()[:8], 16))


class Handler(BaseHTTPRequestHandler):
    def send(self, body, status=200, ctype="text/plain; charset=utf-8", location=None):
        data = body.encode("utf-8")
        self.send_response(status)
        if location:
            self.send_header("Location", location)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def params(self):
        query = parse_qs(urlsplit(self.path).query)
        if self.command == "POST":
            length = int(self.headers.get("Content-Length") or 0)
            query.update(parse_qs(self.rfile.read(length).decode("utf-8")))
        return {k: v[0] for k, v in query.items()}

    def do_GET(self):
        self.answer()

    def do_POST(self):
        self.answer()

    def answer(self):
        path = urlsplit(self.path).path
        p = self.params()
        if path in ("/oauth2.0/authorize", "/oauth2/authorize"):
            self.authorize(p, "QQ" if path.startswith("/oauth2.0") else "Sina")
        # QQ: token as a query string, me and user info as callback( json );
        elif path == "/oauth2.0/token":
            name = name_of("code.", p.get("code", "")) if p.get("grant_type") == "authorization_code" \
                else name_of("refresh.", p.get("refresh_token", ""))
            if name is None:
                self.send('callback( {"error":100019,"error_description":"code to access token error"} );\n', 400)
            else:
                self.send(urlencode({"access_token": carry("token.", name), "expires_in": "7776000",
                                     "refresh_token": carry("refresh.", name)}))
        elif path == "/oauth2.0/me":
            name = name_of("token.", p.get("access_token", ""))
            if name is None:
                self.send('callback( {"error":100016,"error_description":"access token check failed"} );\n')
            else:
                self.send('callback( ' + json.dumps({"client_id": "", "openid": qq_openid(name)}, separators=(",", ":")) + ' );\n')
        elif path.startswith("/user/"):
            name = name_of("token.", p.get("access_token", ""))
            if name is None or p.get("openid") != qq_openid(name):
                self.send(json.dumps({"ret": 1002, "msg": "请先登录"}, ensure_ascii=False))
            else:
                self.send(json.dumps({"ret": 0, "msg": "", "nickname": name, "figureurl": "", "figureurl_1": "",
                                      "figureurl_2": "", "figureurl_qq_1": "", "figureurl_qq_2": "", "gender": ""},
                                     ensure_ascii=False))
        # Sina: every answer is JSON
        elif path == "/oauth2/access_token":
            name = name_of("code.", p.get("code", ""))
            if name is None:
                self.send(json.dumps({"error": "invalid_grant", "error_code": 21325}), 400, "application/json")
            else:
                self.send(json.dumps({"access_token": carry("token.", name), "remind_in": "157679999",
                                      "expires_in": 157679999, "uid": sina_uid(name)}), 200, "application/json")
        elif path == "/oauth2/get_token_info":
            name = name_of("token.", p.get("access_token", ""))
            if name is None:
                self.send(json.dumps({"error": "expired_token", "error_code": 21327}), 400, "application/json")
            else:
                self.send(json.dumps({"uid": int(sina_uid(name)), "appkey": "", "scope": None,
                                      "create_at": 0, "expire_in": 157679999}), 200, "application/json")
        elif path == "/2/users/show.json":
            name = name_of("token.", p.get("access_token", ""))
            if name is None or p.get("uid") != sina_uid(name):
                self.send(json.dumps({"error": "invalid_access_token", "error_code": 21332}), 400, "application/json")
            else:
                uid = sina_uid(name)
                self.send(json.dumps({"id": int(uid), "idstr": uid, "screen_name": name, "name": name,
                                      "avatar_large": "", "gender": "n"}, ensure_ascii=False), 200, "application/json")
        else:
            self.send("not found\n", 404)

    def authorize(self, p, service):
        """GET shows the sign-in form; its POST goes back to redirect_uri with the code and the state."""
        redirect_uri, state = p.get("redirect_uri", ""), p.get("state", "")
        name = p.get("username", "").strip()
        if self.command == "POST" and name and redirect_uri:
            sep = "&" if "?" in redirect_uri else "?"
            self.send("", 302, location=redirect_uri + sep + urlencode({"code": carry("code.", name), "state": state}))
            return
        message = "Type a user name." if self.command == "GET" else "A user name is needed."
        self.send(FORM.format(title=html.escape(service + " sign-in (stand-in)"), message=message,
                              redirect_uri=html.escape(redirect_uri), state=html.escape(state)),
                  200, "text/html; charset=utf-8")


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
