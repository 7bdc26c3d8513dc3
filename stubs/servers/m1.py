#!/usr/bin/env python3
"""Stand-in for the M1 authorisation and link services (the 008 M1AuthHttpClient and
M1AuthLinkHttpClient, driven by 023's SecureGatewayService).

A small local HTTP/JSON server, a plain stand-in: discovery lists the endpoints of this server,
authorize answers any well-formed digest sign-in with a one-time code, the code buys a bearer
token, owner info and link authentication answer for that token, and the secure-gateway (ISS)
calls hand out id tokens, sessions and a challenge signature made with this server's own random
key. Device activation requests are always refused.
Usage: python3 m1.py --port N
"""
import argparse
import base64
import datetime
import hashlib
import hmac
import json
import os
import re
import threading
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

ENDPOINTS = {
    "vendor/vnd.m1.account.activate.v1": "/api/account/activate",
    "vendor/vnd.m1.oauth2.authorize.v1": "/api/oauth2/authorize",
    "vendor/vnd.m1.oauth2.token.v1": "/api/oauth2/token",
    "vendor/vnd.m1.oauth2.validate.v1": "/api/oauth2/validate",
    "vendor/vnd.m1.device.owner.information.read.v1": "/api/device/owner/read",
    "vendor/vnd.m1.device.link.authentication.v1": "/api/device/link/authenticate",
    "vendor/vnd.m1.securegateway.iss.authentication.v1": "/api/iss/authentication",
    "vendor/vnd.m1.securegateway.iss.authentication.refresh.v1": "/api/iss/refresh",
    "vendor/vnd.m1.securegateway.iss.authentication.logout.v1": "/api/iss/logout",
    "vendor/vnd.m1.securegateway.iss.authorization.initiate.v1": "/api/iss/initiate",
    "vendor/vnd.m1.securegateway.iss.authorization.sign.v1": "/api/iss/sign",
}


class Error(Exception):
    def __init__(self, status, error, message):
        super().__init__(message)
        self.status, self.error = status, error


def now():
    return datetime.datetime.now(datetime.timezone.utc).strftime("%Y-%m-%dT%H:%M:%SZ")


class M1:
    def __init__(self):
        self.lock = threading.Lock()
        self.codes, self.tokens, self.links, self.id_tokens, self.refresh_tokens, self.sessions = {}, {}, {}, {}, {}, {}
        self.key = os.urandom(32)

    def bearer(self, headers):
        match = re.match(r"Bearer (\S+)", headers.get("Authorization") or "")
        return match.group(1) if match else None

    def account(self, headers):
        token = self.bearer(headers)
        if token not in self.tokens:
            raise Error(401, "invalid_token", "The access token is missing or not valid")
        return self.tokens[token]

    # ---- auth service ------------------------------------------------------------------------

    def activate(self, query, form, headers):
        raise Error(403, "activation_refused", "Device activation is not available")

    def authorize(self, query, form, headers):
        fields = dict(re.findall(r'(\w+)="([^"]*)"', headers.get("Authorization") or ""))
        if not (headers.get("Authorization") or "").startswith("Digest ") or \
                not all(fields.get(k) for k in ("username", "nonce", "uri", "response")):
            raise Error(401, "invalid_client", "A digest authorization is required")
        code = uuid.uuid4().hex
        with self.lock:
            self.codes[code] = {"client_id": query.get("client_id"), "activation_id": fields["username"]}
        return {"RedirectUri": "urn:ietf:wg:oauth:2.0:oob", "code": code, "state": query.get("state")}

    def token(self, query, form, headers):
        with self.lock:
            grant = self.codes.pop(form.get("code"), None)
        if form.get("grant_type") != "authorization_code" or grant is None or grant["client_id"] != form.get("client_id"):
            raise Error(400, "invalid_grant", "The authorization code is not valid")
        access, refresh = uuid.uuid4().hex, uuid.uuid4().hex
        with self.lock:
            self.tokens[access] = grant
        return {"access_token": access, "refresh_token": refresh, "token_type": "bearer",
                "expires_in": "3600", "scope": "owner.read link.authenticate"}

    def validate(self, query, form, headers):
        valid = self.bearer(headers) in self.tokens and form.get("access_token") in self.tokens
        return {"token_status": "valid" if valid else "invalid"}

    def owner(self, query, form, headers):
        account = self.account(headers)
        serial = form.get("serial_number") or ""
        return {"admin_synch_id": hashlib.sha1((account["activation_id"] + serial).encode()).hexdigest()[:12],
                "admin_synch_type_id": "1", "element_type_id": "1", "element_type": "device",
                "name": serial, "first_name": "", "last_name": ""}

    def link(self, query, form, headers):
        self.account(headers)
        if not form.get("oem_id") or not form.get("serial_number"):
            raise Error(400, "invalid_request", "oem_id and serial_number are required")
        link_id = uuid.uuid4().hex
        with self.lock:
            self.links[link_id] = {"oem_id": form["oem_id"], "serial": form["serial_number"]}
        return {"link_id": link_id, "oem_id": form["oem_id"], "secure_gateway_id": "SGW-" + form["oem_id"]}

    # ---- link (ISS) service ------------------------------------------------------------------

    def iss_link(self, headers):
        try:
            oem_id, link_id, serial = base64.b64decode(self.bearer(headers) or "").decode("ascii").split("|")
        except ValueError:
            return None
        link = self.links.get(link_id)
        return link_id if link and link["oem_id"] == oem_id and link["serial"] == serial else None

    @staticmethod
    def envelope(status, content):
        return {"link_data": {"link_response_status_code": status, "link_response_content": content},
                "response_date_time_utc": now()}

    def denied(self, message):
        return self.envelope(401, {"errorCode": "401", "errorDesc": message, "message": message})

    def iss_authentication(self, query, form, headers):
        link_id = self.iss_link(headers)
        if link_id is None:
            return self.denied("Unknown link")
        id_token, refresh = uuid.uuid4().hex, uuid.uuid4().hex
        with self.lock:
            self.id_tokens[id_token] = link_id
            self.refresh_tokens[refresh] = link_id
        return self.envelope(200, {"IdToken": id_token, "ExpiresIn": "3600", "RefreshToken": refresh})

    def iss_refresh(self, query, form, headers):
        link_id = self.iss_link(headers)
        if link_id is None or self.refresh_tokens.get(form["link_data"].get("refreshtoken")) != link_id:
            return self.denied("Unknown refresh token")
        id_token = uuid.uuid4().hex
        with self.lock:
            self.id_tokens[id_token] = link_id
        return self.envelope(200, {"IdToken": id_token, "ExpiresIn": "3600"})

    def iss_logout(self, query, form, headers):
        with self.lock:
            if self.id_tokens.pop(form["link_data"].get("idtoken"), None) is None:
                return self.denied("Unknown id token")
        return self.envelope(200, {"message": "Logged out"})

    def iss_initiate(self, query, form, headers):
        link_id = self.id_tokens.get(form["link_data"].get("idtoken"))
        if link_id is None or link_id != self.iss_link(headers):
            return self.denied("Unknown id token")
        session = uuid.uuid4().hex
        with self.lock:
            self.sessions[session] = link_id
        return self.envelope(200, {"oemBuffer": base64.b64encode(os.urandom(32)).decode("ascii"), "sessionId": session})

    def iss_sign(self, query, form, headers):
        data = form["link_data"]
        session = unquote(data.get("sessionid") or "")
        link_id = self.id_tokens.get(data.get("idtoken"))
        if link_id is None or self.sessions.get(session) != link_id:
            return self.denied("Unknown session")
        challenge = unquote(data.get("ecuchallenge") or "")
        signature = hmac.new(self.key, challenge.encode("utf-8"), hashlib.sha256).digest()
        return self.envelope(200, {"sgwChallengeResponse": base64.b64encode(signature).decode("ascii"),
                                   "sessionID": session})

    ROUTES = {"/api/account/activate": "activate", "/api/oauth2/authorize": "authorize",
              "/api/oauth2/token": "token", "/api/oauth2/validate": "validate",
              "/api/device/owner/read": "owner", "/api/device/link/authenticate": "link",
              "/api/iss/authentication": "iss_authentication", "/api/iss/refresh": "iss_refresh",
              "/api/iss/logout": "iss_logout", "/api/iss/initiate": "iss_initiate", "/api/iss/sign": "iss_sign"}


class Handler(BaseHTTPRequestHandler):
    m1 = None
    protocol_version = "HTTP/1.1"

    def handle_request(self, body):
        url = urlsplit(self.path)
        path = re.sub("/+", "/", url.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        try:
            if path == "/api/service/v1/discovery":
                base = "http://" + (self.headers.get("Host") or "127.0.0.1:%d" % self.server.server_port)
                names = [n for n in parse_qs(url.query).get("endpoints", []) if n in ENDPOINTS]
                return self.reply(200, {"endpoints": [{"name": n, "uri": base + ENDPOINTS[n], "dynamic_request_details": [],
                                                       "dynamic_response_details": []} for n in names],
                                        "response_date_time_utc": now()})
            if path not in M1.ROUTES:
                raise Error(404, "not_found", "No such endpoint")
            # Form values arrive unencoded (link_data is raw JSON), so split them without unquoting.
            form = dict(p.split("=", 1) for p in body.decode("utf-8").split("&") if "=" in p)
            if "link_data" in form:
                form["link_data"] = json.loads(form["link_data"])
            self.reply(200, getattr(self.m1, M1.ROUTES[path])(query, form, self.headers))
        except Error as e:
            self.reply(e.status, {"http_status_code": e.status, "details": None, "error": e.error, "message": str(e)})
        except (ValueError, KeyError) as e:
            self.reply(400, {"http_status_code": 400, "details": None, "error": "invalid_request", "message": str(e)})

    def do_GET(self):
        self.handle_request(b"")

    def do_POST(self):
        self.handle_request(self.rfile.read(int(self.headers.get("Content-Length") or 0)))

    def reply(self, code, obj):
        data = json.dumps(obj).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, required=True)
    args = parser.parse_args()
    Handler.m1 = M1()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("m1 listening on 127.0.0.1:%d" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
