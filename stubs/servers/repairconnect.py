#!/usr/bin/env python3
"""Stand-in for the RepairConnect web services (authentication, MTC vehicle identification, the
J1587/J1939/OBDII/OEM fault-code services and the image service) that the 009 proxies call.

A small local SOAP server: sign-in answers plainly from the user list in repairconnect.json; VIN
decode, year/make/model/engine lists, fault-code details, components, articles, wiring and graphics
are looked up in that file. The operation is read from the SOAPAction header, so every proxy can
point its Url at this one server. Usage: python3 repairconnect.py --port N [--data FILE]
"""
import argparse
import base64
import json
import os
import struct
import threading
import uuid
import xml.etree.ElementTree as ET
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit
from xml.sax.saxutils import escape, quoteattr

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
OPS_NS = "http://renrizo.com/renrizoservice"
COMMON_NS = "http://schemas.datacontract.org/2004/07/Renrizo.Services.Common"
AUTH_NS = "http://schemas.datacontract.org/2004/07/Renrizo.Services.Authentication"
LIST_NS = "http://Renrizo.com/RenrizoService/%s.xsd"

# ServiceResponse.StatusCode values; 0 is success.
OK, INVALID_SESSION, NOT_FOUND, INVALID_REQUEST = 0, 1, 2, 3


class Fault(Exception):
    pass


class RepairConnect:
    def __init__(self, data):
        self.data = data
        self.sessions = set()
        self.lock = threading.Lock()

    def by_id(self, table, value):
        return next((row for row in self.data[table] if str(row["id"]) == str(value)), None)

    # ---- authentication ----------------------------------------------------------------------

    def CreateSessionV2(self, req):
        user = next((u for u in self.data["users"]
                     if u["username"] == req.get("UserName") and u["password"] == req.get("Password")), None)
        if user is None:
            return {"ResponseStatus": "InvalidUsernamePassword", "Message": "Invalid user name or password"}
        ticket = uuid.uuid4().hex
        with self.lock:
            self.sessions.add(ticket)
        return {"ResponseStatus": "Success", "SessionTicket": ticket}

    def CloseSession(self, req):
        with self.lock:
            if req.get("SessionTicket") not in self.sessions:
                raise Fault("Unknown session ticket")
            self.sessions.discard(req.get("SessionTicket"))
        return None

    def UpdateUserNamePassword(self, req):
        # The old user name and password authenticate the change; no session is needed (the login
        # page offers it before signing in).
        status = "RepositoryUpdateLogin"
        old_name, new_name = req.get("OldUserName"), req.get("NewUserName") or ""
        old_password, new_password = req.get("OldPassword"), req.get("NewPassword") or ""
        user = next((u for u in self.data["users"] if u["username"] == old_name), None)
        if user is None:
            return {"RepositoryStatus": status + "InvalidUserName"}
        if user["password"] != old_password:
            return {"RepositoryStatus": status + "InvalidPassword"}
        if len(new_name) < int(req.get("UserNameMinimumLength") or 0) or \
                len(new_password) < int(req.get("PasswordMinimumLength") or 0):
            return {"RepositoryStatus": status + "InvalidUserNamePasswordLength"}
        if new_name != old_name and any(u["username"] == new_name for u in self.data["users"]):
            return {"RepositoryStatus": status + "NewUserNameAlreadyExists"}
        if new_password == old_password:
            return {"RepositoryStatus": status + "NewUserNameCannotNewPasswordOldPassword"}
        with self.lock:
            user["username"], user["password"] = new_name, new_password
        return {"RepositoryStatus": status + "Success"}

    # ---- vehicle identification --------------------------------------------------------------

    @staticmethod
    def named(tag, row):
        return "<%s ID=%s NM=%s />" % (tag, quoteattr(str(row["id"])), quoteattr(row["name"]))

    def engine_xml(self, engine):
        model = self.by_id("models", engine["model"])
        return "<Engine>%s%s%s<Ecms>%s</Ecms></Engine>" % (
            self.named("Year", self.by_id("years", engine["year"])),
            self.named("Make", self.by_id("makes", model["make"])), self.named("Model", model),
            "".join(self.named("Ecm", e) for e in engine["ecms"]))

    def GetYears(self, req):
        return OK, "<Years xmlns=%s>%s</Years>" % (quoteattr(LIST_NS % "YearsList"),
                                                   "".join(self.named("Year", y) for y in self.data["years"]))

    def GetMakes(self, req):
        makes = [m for m in self.data["makes"] if int(req.get("YearId", 0)) in m["years"]]
        return OK, "<Makes xmlns=%s>%s</Makes>" % (quoteattr(LIST_NS % "MakesList"),
                                                   "".join(self.named("Make", m) for m in makes))

    def GetModels(self, req):
        models = [m for m in self.data["models"]
                  if m["make"] == int(req.get("MakeId", 0)) and int(req.get("YearId", 0)) in m["years"]]
        return OK, "<Models xmlns=%s>%s</Models>" % (quoteattr(LIST_NS % "ModelsList"),
                                                     "".join(self.named("Model", m) for m in models))

    def GetEngines(self, req):
        engines = [e for e in self.data["engines"] if e["model"] == int(req.get("ModelId", 0))]
        return OK, "<Engines xmlns=%s>%s</Engines>" % (quoteattr(LIST_NS % "EnginesList"),
                                                       "".join(self.engine_xml(e) for e in engines))

    def DecodeVin(self, req):
        vin = (req.get("Vin") or "").strip().upper()
        if len(vin) != 17:
            return INVALID_REQUEST, None
        matches = [v for v in self.data["vins"]
                   if all(p in ("?", c) for p, c in zip(v["pattern"], vin))]
        if not matches:
            return NOT_FOUND, None
        vehicles = ""
        for v in matches:
            model = self.by_id("models", v["model"])
            chassis = "<Chassis>%s%s%s</Chassis>" % (self.named("Year", self.by_id("years", v["year"])),
                                                    self.named("Make", self.by_id("makes", v["make"])),
                                                    self.named("Model", model))
            engines = [e for e in self.data["engines"] if e["model"] == v["model"] and e["year"] == v["year"]]
            vehicles += "<Vehicle>%s%s</Vehicle>" % (chassis, "".join(self.engine_xml(e) for e in engines))
        return OK, "<Vehicles xmlns=%s>%s</Vehicles>" % (quoteattr(LIST_NS % "VehiclesList"), vehicles)

    def GetUniqueVehicleIdFromMtc(self, req):
        ecm_ids = [e["id"] for g in self.data["engines"] for e in g["ecms"]
                   if g["model"] == int(req.get("ModelId", 0)) and g["year"] == int(req.get("YearId", 0))]
        if int(req.get("EngineId", 0)) not in ecm_ids:
            return NOT_FOUND, None
        return OK, "<UniqueVehicleId>%d</UniqueVehicleId>" % int(req["EngineId"])

    # ---- fault codes -------------------------------------------------------------------------

    def GetFaultCodeDetails(self, req, service):
        ecm = int(req.get("UniqueVehicleId", 0))
        if service == "IMtJ1939Service":
            keys = {"protocol": "J1939", "sa": "SaCode", "spn": "SpnCode", "fmi": "FmiCode"}
        elif service == "IMtJ1587Service":
            keys = {"protocol": "J1587", "mid": "MidCode", "isPid": "IsPid", "pidOrSid": "PidOrSidCode", "fmi": "FmiCode"}
        elif service == "IMtObdiiService":
            keys = {"protocol": "OBDII", "systemId": "SystemIdCode", "troubleCode": "TroubleCode"}
        else:
            keys = {"protocol": "OEM", "oem": "OemCode"}

        def same(fault, key, field):
            if key == "protocol":
                return fault["protocol"] == field
            value = req.get(field)
            if isinstance(fault.get(key), bool):
                return fault[key] == (value == "true")
            return str(fault.get(key)).upper() == str(value).upper()

        found = [f for f in self.data["faults"] if f["ecm"] == ecm and all(same(f, k, v) for k, v in keys.items())]
        return OK, "<FaultCodeDetails xmlns=%s>%s</FaultCodeDetails>" % (
            quoteattr(LIST_NS % "FaultCodeDetails"), "".join(self.named("FaultCodeDetail", f) for f in found))

    def fault(self, req):
        fault = self.by_id("faults", req.get("UniqueFaultCodeId"))
        if fault is None or fault["ecm"] != int(req.get("UniqueVehicleId", -1)):
            return None
        return fault

    def fault_component(self, req):
        fault = self.fault(req)
        if fault is None or int(req.get("ComponentId", 0)) not in fault["components"]:
            return None
        return self.by_id("components", req["ComponentId"])

    def graphics_xml(self, ids):
        items = [g for g in self.data["graphics"] if g["id"] in ids]
        return "<Graphics>%s</Graphics>" % "".join(
            "<Graphic ID=%s Type=%s Caption=%s />" % (quoteattr(g["id"]), quoteattr(g["type"]), quoteattr(g["caption"]))
            for g in items)

    def GetComponents(self, req):
        fault = self.fault(req)
        if fault is None:
            return NOT_FOUND, None
        components = [self.by_id("components", c) for c in fault["components"]]
        return OK, "<Components xmlns=%s>%s</Components>" % (
            quoteattr(LIST_NS % "ComponentsList"), "".join(self.named("Component", c) for c in components))

    def fault_article(self, key):
        def handler(req):
            fault = self.fault(req)
            return (OK, fault[key]) if fault else (NOT_FOUND, None)
        return handler

    def component_article(self, key, graphics=False):
        def handler(req):
            component = self.fault_component(req)
            if component is None:
                return NOT_FOUND, None
            return OK, self.graphics_xml(component[key]) if graphics else component[key]
        return handler

    def GetWiringParents(self, req):
        ids = self.data["wiringParents"].get(str(req.get("UniqueVehicleId")))
        return (OK, self.graphics_xml(ids)) if ids else (NOT_FOUND, None)

    def GetWiringComponent(self, req):
        component = self.by_id("components", req.get("ComponentId"))
        return (OK, self.graphics_xml(component["wiring"])) if component else (NOT_FOUND, None)

    # ---- images ------------------------------------------------------------------------------

    @staticmethod
    def png(width, height, rgb):
        def chunk(kind, body):
            return struct.pack(">I", len(body)) + kind + body + struct.pack(">I", zlib.crc32(kind + body) & 0xFFFFFFFF)
        rows = b"".join(b"\x00" + bytes(rgb) * width for _ in range(height))
        return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
                + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))

    def GetGraphic(self, req):
        graphic = self.by_id("graphics", req.get("GraphicId"))
        if graphic is None:
            return NOT_FOUND, None
        if "svg" in graphic:
            data = graphic["svg"].encode("utf-8")
        else:
            data = self.png(graphic["width"], graphic["height"], graphic["color"])
        return OK, "<Graphic ID=%s Type=%s>%s</Graphic>" % (
            quoteattr(graphic["id"]), quoteattr(graphic["type"]), base64.b64encode(data).decode("ascii"))

    # ---- dispatch ----------------------------------------------------------------------------

    def call(self, service, op, req):
        """Returns (namespace, fields) for the result element, or None for a void operation."""
        if service == "IAuthenticationService" and op in ("CreateSessionV2", "CloseSession", "UpdateUserNamePassword"):
            result = getattr(self, op)(req)
            return None if result is None else (AUTH_NS, result)
        handlers = {
            "GetYears": self.GetYears, "GetMakes": self.GetMakes, "GetModels": self.GetModels,
            "GetEngines": self.GetEngines, "DecodeVin": self.DecodeVin,
            "GetUniqueVehicleIdFromMtc": self.GetUniqueVehicleIdFromMtc,
            "GetFaultCodeDetails": lambda r: self.GetFaultCodeDetails(r, service),
            "GetComponents": self.GetComponents,
            "GetDescription": self.fault_article("description"),
            "GetTestingStepsForFaultCode": self.fault_article("testingSteps"),
            "GetConnector": self.component_article("connector", graphics=True),
            "GetLocator": self.component_article("locator"),
            "GetRemoveInstall": self.component_article("removeInstall"),
            "GetSpecification": self.component_article("specification"),
            "GetTestingStepsForComponent": self.component_article("testingSteps"),
            "GetWiringParents": self.GetWiringParents, "GetWiringComponent": self.GetWiringComponent,
            "GetGraphic": self.GetGraphic,
        }
        if op not in handlers:
            raise Fault("Operation %s/%s is not supported" % (service, op))
        if req.get("SessionTicket") not in self.sessions:
            return COMMON_NS, {"StatusCode": INVALID_SESSION, "StatusMessage": "InvalidSessionTicket",
                               "ValidationStatus": "InvalidSessionTicket"}
        status, xml_data = handlers[op](req)
        fields = {"StatusCode": status, "ValidationStatus": "Valid" if status != INVALID_REQUEST else "InvalidRequest"}
        if status != OK:
            fields["StatusMessage"] = "NotFound" if status == NOT_FOUND else "InvalidRequest"
        if xml_data is not None:
            fields["XmlData"] = xml_data
        return COMMON_NS, fields


def local(tag):
    return tag.rsplit("}", 1)[-1]


class Handler(BaseHTTPRequestHandler):
    service = None
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        action = (self.headers.get("SOAPAction") or "").strip('"').rstrip("/").split("/")
        service, op = (action[-2], action[-1]) if len(action) >= 2 else ("", "")
        try:
            root = ET.fromstring(body)
            element = next(e for e in root.iter() if local(e.tag) == "Body")[0]
            request = next(c for c in element if local(c.tag) == "request")
            req = {local(c.tag): c.text for c in request}
            result = self.service.call(service, op, req)
        except Fault as fault:
            return self.fault(str(fault))
        except (ET.ParseError, StopIteration, IndexError, KeyError, TypeError, ValueError) as error:
            return self.fault("Bad request: %s" % error)
        inner = ""
        if result is not None:
            ns, fields = result
            inner = "<%sResult xmlns:a=%s>%s</%sResult>" % (op, quoteattr(ns), "".join(
                "<a:%s>%s</a:%s>" % (k, escape(str(v)), k) for k, v in fields.items()), op)
        self.reply(200, "<%sResponse xmlns=%s>%s</%sResponse>" % (op, quoteattr(OPS_NS), inner, op))

    # Proxy-style GETs (the program's proxy set to this server) answer its internet checks and the
    # captive portal's page: connected, every page is reached and .../generate_204 gives 204; started
    # with CAPTIVE_PORTAL=1, every page is the portal's sign-in page until its sign-in link is followed.
    captive = os.environ.get("CAPTIVE_PORTAL") == "1"

    def do_GET(self):
        url = urlsplit(self.path)
        host = url.hostname or (self.headers.get("Host") or "").split(":")[0]
        if url.path == "/portal-sign-in":
            Handler.captive = False
        if Handler.captive:
            page = ("<html><head><title>Sign in</title></head><body><h1>Captive portal</h1><p>%s needs a sign-in"
                    " before it reaches the internet.</p><p><a href=\"http://%s/portal-sign-in\">Sign in</a></p>"
                    "</body></html>") % (escape(host), escape(host))
        elif url.path.endswith("/generate_204"):
            return self.page(204, b"")
        else:
            page = "<html><head><title>%s</title></head><body><p>Reached %s%s.</p></body></html>" % (
                escape(host), escape(host), escape(url.path))
        self.page(200, page.encode("utf-8"))

    def page(self, code, data):
        self.send_response(code)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def fault(self, message):
        # The detail element marks a fault in the body, not in a header.
        self.reply(500, "<s:Fault><faultcode>s:Client</faultcode><faultstring>%s</faultstring><detail /></s:Fault>"
                   % escape(message))

    def reply(self, code, payload):
        data = ('<s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>' % (SOAP, payload)).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, required=True)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "repairconnect.json"))
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as f:
        Handler.service = RepairConnect(json.load(f))
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("repairconnect listening on 127.0.0.1:%d" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
