#!/usr/bin/env python3
"""Stand-in for the legacy IQ Registration web service (/iqws/Service.svc) that the 011 IQService
proxy calls.

A small local SOAP server with only the operations 011's README example calls: GetUser2 looks the
user up in iqws.json; the registration, activation-code and trial operations (RegisterDevice,
GenerateActivationCode, TrialDaysRemaining) are always refused. Any other operation answers a SOAP
fault. Usage: python3 iqws.py --port N [--data iqws.json]
"""
import argparse
import json
import os
import xml.etree.ElementTree as ET
from http.server import ThreadingHTTPServer
from xml.sax.saxutils import escape

from urs import OPS_NS, SOAP, Handler as SoapHandler, envelope, local

MODELS_NS = "http://schemas.datacontract.org/2004/07/AppCode.Models"
PATH = "/iqws/Service.svc"

# 011 IqErrorCode values.
SUCCESS, INVALID_PARAMETER, PARAMETER_USER_ID, INVALID_PRODUCT_KEY = 0, 87, 201, 501

# Licence requests: always refused (result element value; TrialDaysRemaining answers no days left).
REFUSED = {"RegisterDevice": INVALID_PRODUCT_KEY, "GenerateActivationCode": INVALID_PRODUCT_KEY,
           "TrialDaysRemaining": 0}
USER_FIELDS = ("Address1", "Address2", "City", "CompanyName", "Country", "Email", "FranchiseId", "FullName",
               "IsActive", "Phone", "State", "UserId", "Zip")


class Store:
    def __init__(self, data):
        self.users = {u["UserId"].lower(): u for u in data.get("users", [])}

    def GetUser2(self, a):
        user_id = (a.get("userId") or "").strip()
        if not user_id:
            return INVALID_PARAMETER, ""
        user = self.users.get(user_id.lower())
        if user is None:
            return PARAMETER_USER_ID, ""
        fields = "".join("<a:%s>%s</a:%s>" % (k, escape(str(user[k])), k) for k in USER_FIELDS if k in user)
        return SUCCESS, '<user xmlns:a="%s">%s</user>' % (MODELS_NS, fields)


class Handler(SoapHandler):
    store = None

    def do_GET(self):
        self.reply(404, b"Not found", "text/plain")

    def do_POST(self):
        if self.path.split("?")[0].lower() != PATH.lower():
            self.reply(404, b"Not found", "text/plain")
            return
        length = int(self.headers.get("Content-Length", 0))
        try:
            op = ET.fromstring(self.rfile.read(length)).find("{%s}Body" % SOAP)[0]
            name = local(op.tag)
        except (ET.ParseError, IndexError, TypeError):
            self.fault("s:Client", "The request is not a SOAP message.")
            return
        if name in REFUSED:
            code, out = REFUSED[name], ""
        elif name == "GetUser2":
            code, out = self.store.GetUser2({local(c.tag): c.text for c in op})
        else:
            self.fault("s:Client", "The operation '%s' is not supported by this service." % name)
            return
        body = "<%sResult>%d</%sResult>%s" % (name, code, name, out)
        self.reply(200, envelope('<%sResponse xmlns="%s">%s</%sResponse>' % (name, OPS_NS, body, name)))


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8093)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "iqws.json"))
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as f:
        Handler.store = Store(json.load(f))
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("IQ Registration stand-in on http://127.0.0.1:%d%s" % (args.port, PATH), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
