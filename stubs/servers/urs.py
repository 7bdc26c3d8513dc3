#!/usr/bin/env python3
"""Stand-in for the URS web services (Account, Device and Vehicle Summary SOAP services).

A small local server for the 015 proxies: sign-in answers plainly from an in-memory user list,
countries, regions, manifest and cloud items come from urs.json, uploaded health reports are saved
in a folder. A device registered here keeps its owner and nickname; devices listed in urs.json's
lockedDevices ("ProductId/SerialNumber") are reported locked. Product-key, activation-code, loaner
and application registration requests are always refused.
It also serves the downloads that the manifest and cloud items link to (cabs, logos, guides, videos)
from the folder urs-files: a folder named *.cab is packed into a stored cabinet, one named *.zip (logos)
into a zip archive, when asked for. The
links in urs.json are paths; they are answered with this server's own address (the request's Host).
Usage: python3 urs.py --port N [--data urs.json] [--files DIR] [--reports DIR]
"""
import argparse
import datetime
import io
import json
import os
import struct
import tempfile
import threading
import xml.etree.ElementTree as ET
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
XSI = "http://www.w3.org/2001/XMLSchema-instance"
OPS_NS = "http://tempuri.org/"
TYPES_NS = "http://schemas.datacontract.org/2004/07/Urs.ServiceObjects"

# Response codes (015 UserResponseCode, DeviceResponseCode, RegistrationResponseCode).
SUCCESS = 0
USER_ALREADY_EXISTS, USER_NOT_AUTHENTICATED, USER_DOES_NOT_EXIST, USER_ORG_NOT_VALID = 30, 31, 33, 36
PARAM_COUNTRY_INVALID, PARAM_REGION_INVALID, PARAM_PASSWORD_TOO_SHORT, PARAM_EMAIL_REGEX = -25, -52, -42, -31
MISSING = [("Username", -60), ("Password", -40), ("Email", -30), ("FullName", -35), ("CompanyName", -20),
           ("Address", -10), ("City", -15), ("CountryCode", -26), ("PostalCode", -55)]
ACCESS_KEY_NO_MATCH = -7
DEVICE_PRODUCT_ID_INVALID, DEVICE_PRODUCT_KEY_INVALID, DEVICE_SERIAL_INVALID = -20, -21, -23
DEVICE_CLOUD_TYPE_INVALID, DEVICE_NOT_A_LOANER, DEVICE_FILE_TYPE_INVALID, DEVICE_NOTHING_NEW = -24, -35, -43, 40
REG_PRODUCT_KEY_INVALID, REG_SERIAL_INVALID, REG_USER_ORG_MISMATCH, REG_USER_NAME_INVALID = 2, 3, 7, 22
USER_FIELDS = ("Address", "Address2", "City", "CompanyName", "CountryCode", "Email", "FullName", "OrgReference",
               "PhoneNumber", "PostalCode", "Region", "Username")
FILE_TYPES = ("AP", "AG", "AS", "OS", "PT", "SB")
LINKS = ("AppLink", "LogoLink", "GuideLink", "DownloadUrl")


class Store:
    def __init__(self, data, reports, files=None):
        self.data = data
        self.reports = reports
        self.files = files
        self.request = threading.local()
        self.lock = threading.Lock()
        self.users = {u["Username"].lower(): dict(u) for u in data.get("users", [])}
        self.devices = {}
        self.installs = []
        self.next_org = 1

    def user_details(self, user):
        return {k: user[k] for k in USER_FIELDS if user.get(k) is not None}

    # Account service

    def AuthenticateUser(self, a):
        if not a.get("username"):
            return -60, None
        if not a.get("password"):
            return -40, None
        user = self.users.get(a["username"].lower())
        if user is None or user["Password"] != a["password"]:
            return USER_NOT_AUTHENTICATED, None
        return SUCCESS, ("userDetails", self.user_details(user))

    def CreateAccount(self, a):
        d = a.get("accountDetail") or {}
        for field, code in MISSING:
            if not (d.get(field) or "").strip():
                return code, None
        if len(d["Password"]) < 8:
            return PARAM_PASSWORD_TOO_SHORT, None
        if "@" not in d["Email"]:
            return PARAM_EMAIL_REGEX, None
        country = self.country(d["CountryCode"])
        if country is None:
            return PARAM_COUNTRY_INVALID, None
        if country.get("regions") and d.get("Region") not in [r["RegionCode"] for r in country["regions"]]:
            return PARAM_REGION_INVALID, None
        with self.lock:
            if d["Username"].lower() in self.users:
                return USER_ALREADY_EXISTS, None
            if d.get("HasOrgReference") == "true":
                org = d.get("OrgReference")
                if not any(u["OrgReference"] == org for u in self.users.values()):
                    return USER_ORG_NOT_VALID, None
            else:
                org = "URS%05d" % self.next_org
                self.next_org += 1
            user = dict(d, OrgReference=org)
            self.users[d["Username"].lower()] = user
        return SUCCESS, ("userDetails", self.user_details(user))

    def country(self, code):
        return next((c for c in self.data["countries"] if c["CountryCode"] == code), None)

    def GetCountries(self, a):
        fields = ("Country", "CountryCode", "RegionType")
        return SUCCESS, ("countries", ("SO_Country", [{k: c.get(k) for k in fields} for c in self.data["countries"]]))

    def GetRegions(self, a):
        country = self.country(a.get("countryCode"))
        if country is None:
            return PARAM_COUNTRY_INVALID, None
        return SUCCESS, ("regions", ("SO_Region", country.get("regions", [])))

    def GetUser(self, a):
        user = self.users.get(((a.get("user") or {}).get("Username") or "").lower())
        if user is None:
            return USER_DOES_NOT_EXIST, None
        return SUCCESS, ("userDetails", self.user_details(user))

    def GetOrg(self, a):
        if not any(u["OrgReference"] == a.get("orgReference") for u in self.users.values()):
            return USER_ORG_NOT_VALID, None
        return SUCCESS, ("orgDetails", {"OrgReference": a["orgReference"]})

    def GetFranchises(self, a):
        return SUCCESS, ("response", {})

    def ResetPassword(self, a):
        if not a.get("username"):
            return -60, None
        if a["username"].lower() not in self.users:
            return USER_DOES_NOT_EXIST, None
        return SUCCESS, None

    # Device service

    def device_key(self, d):
        return "%s/%s" % (d.get("ProductId"), d.get("SerialNumber"))

    def GetDeviceStatus(self, a):
        d = a.get("deviceAuthorization") or {}
        key = self.device_key(d)
        device = self.devices.get(key) or {}
        return SUCCESS, ("deviceStatus", {"IsRegistered": bool(device), "Username": device.get("Username"),
                                          "DeviceNickname": device.get("DeviceNickname"),
                                          "IsLocked": key in self.data.get("lockedDevices", [])})

    def RegisterDevice(self, a):
        d = a.get("deviceRegister") or {}
        if d.get("SerialNumber") is None:
            return REG_SERIAL_INVALID, None
        user = self.users.get((d.get("Username") or "").lower())
        if user is None:
            return REG_USER_NAME_INVALID, None
        if d.get("OrgReference") and d["OrgReference"] != user["OrgReference"]:
            return REG_USER_ORG_MISMATCH, None
        with self.lock:
            self.devices[self.device_key(d)] = {"Username": user["Username"], "DeviceNickname": d.get("DeviceNickname")}
        return SUCCESS, ("deviceDetails", {"Username": user["Username"]})

    def GetManifest(self, a):
        r = a.get("request") or {}
        if r.get("ProductId") is None:
            return DEVICE_PRODUCT_ID_INVALID, None
        items = [i for i in self.data["manifest"] if i.get("ZoneCode") in (None, r.get("ZoneCode"))]
        since = r.get("LastUpdateDt") or "0001-01-01T00:00:00"
        if since[:4] != "0001" and not any(i["AppModifiedDt"] > since[:19] for i in items):
            return DEVICE_NOTHING_NEW, None
        items = [{k: self.link(k, v) for k, v in i.items() if k != "ZoneCode"} for i in items]
        return SUCCESS, ("response", {"Manifest": ("ManifestItem", items)})

    def GetCloudItems(self, a):
        kind = a.get("itemType")
        if kind not in self.data["cloudItemTypes"]:
            return DEVICE_CLOUD_TYPE_INVALID, None
        fields = ("DownloadUrl", "ItemTitle", "ModifiedDt")
        items = [{k: self.link(k, c[k]) for k in fields} for c in self.data["cloudItems"] if c["ItemType"] == kind]
        return SUCCESS, ("cloudItems", ("CloudItem", items))

    def LogSoftwareInstall(self, a):
        install = a.get("install") or {}
        if install.get("FileType") not in FILE_TYPES:
            return DEVICE_FILE_TYPE_INVALID, None
        with self.lock:
            self.installs.append(install)
        print("install logged: %s" % ", ".join("%s=%s" % i for i in sorted(install.items())), flush=True)
        return SUCCESS, None

    def link(self, key, value):
        """A download path of urs.json as a link to this server."""
        return self.request.base + value if key in LINKS and value and value.startswith("/") else value

    def GetServerTime(self, a):
        return SUCCESS, ("serverDateTime", datetime.datetime.utcnow().replace(microsecond=0))

    def GetRegisteredApplications(self, a):
        # No application is registered to any device here.
        return SUCCESS, ("registeredApplications", ("AppRegistered", []))

    # Licence requests: always refused.

    def IdentifyApplication(self, a):
        return DEVICE_PRODUCT_KEY_INVALID, None

    def RegisterApplication(self, a):
        return REG_PRODUCT_KEY_INVALID, None

    def VerifyLoaner(self, a):
        return DEVICE_NOT_A_LOANER, None

    # Vehicle summary service

    def HealthReportUpload(self, a):
        r = a.get("report") or {}
        if r.get("AccessKey") != self.data["accessKey"]:
            return ACCESS_KEY_NO_MATCH, None
        with self.lock:
            name = "report%04d.xml" % (len(os.listdir(self.reports)) + 1)
            with open(os.path.join(self.reports, name), "w", encoding="utf-8") as f:
                f.write(r.get("Report") or "")
        return SUCCESS, None


SERVICES = {
    "/AccountService.svc": ("AuthenticateUser", "CreateAccount", "GetCountries", "GetRegions", "GetUser",
                            "GetOrg", "GetFranchises", "ResetPassword"),
    "/DeviceService.svc": ("GetDeviceStatus", "RegisterDevice", "GetManifest", "GetCloudItems",
                           "LogSoftwareInstall", "GetServerTime", "GetRegisteredApplications",
                           "IdentifyApplication", "RegisterApplication", "VerifyLoaner"),
    "/VehicleSummary.svc": ("HealthReportUpload",),
}


def local(tag):
    return tag.rsplit("}", 1)[-1]


def parse(element):
    """Element -> str, dict of children, or None for xsi:nil."""
    if element.get("{%s}nil" % XSI) == "true":
        return None
    if len(element):
        return {local(c.tag): parse(c) for c in element}
    return element.text or ""


def text(value):
    if isinstance(value, bool):
        return "true" if value else "false"
    if isinstance(value, datetime.datetime):
        return value.isoformat()
    return escape(str(value))


def write(name, value, ns):
    """Serializes a value as XmlSerializer reads it: fields of an object in name order in the types
    namespace, array items (type name, list) named after their type in the namespace of the array."""
    if value is None:
        return ""
    if isinstance(value, dict):
        inner = fields(value)
    elif isinstance(value, tuple):
        item, values = value
        inner = "".join('<%s>%s</%s>' % (item, fields(i), item) for i in values)
    else:
        inner = text(value)
    return '<%s xmlns="%s">%s</%s>' % (name, ns, inner, name)


def fields(value):
    return "".join(write(k, v, TYPES_NS) for k, v in sorted(value.items()))


def envelope(body):
    return ('<?xml version="1.0" encoding="utf-8"?><s:Envelope xmlns:s="%s"><s:Body>%s</s:Body></s:Envelope>'
            % (SOAP, body)).encode("utf-8")


def cabinet(folder):
    """Packs the files of a folder into a one-folder stored (uncompressed) cabinet."""
    names = sorted(os.listdir(folder))
    blobs = []
    for name in names:
        with open(os.path.join(folder, name), "rb") as f:
            blobs.append(f.read())
    entries, offset = b"", 0
    for name, blob in zip(names, blobs):
        entries += struct.pack("<IIH6x", len(blob), offset, 0) + name.encode("utf-8") + b"\0"
        offset += len(blob)
    data = b"".join(blobs)
    blocks = [data[i:i + 32768] for i in range(0, len(data), 32768)] or [b""]
    files_offset = 36 + 8
    data_offset = files_offset + len(entries)
    body = b"".join(struct.pack("<IHH", 0, len(b), len(b)) + b for b in blocks)
    header = struct.pack("<I4xI4xI4xBBHHHHH", 0x4643534D, data_offset + len(body), files_offset, 3, 1, 1,
                         len(names), 0, 0, 0)
    return header + struct.pack("<IHH", data_offset, len(blocks), 0) + entries + body


class Handler(BaseHTTPRequestHandler):
    store = None

    def do_GET(self):
        files = self.store.files
        path = os.path.normpath(os.path.join(files, self.path.split("?")[0].lstrip("/"))) if files else None
        if path is None or not path.startswith(os.path.join(files, "")) or not os.path.exists(path):
            self.reply(404, b"Not found", "text/plain")
        elif os.path.isdir(path) and path.endswith(".cab"):
            self.reply(200, cabinet(path), "application/vnd.ms-cab-compressed")
        elif os.path.isdir(path) and path.endswith(".zip"):
            archive = io.BytesIO()
            with zipfile.ZipFile(archive, "w") as z:
                for name in sorted(os.listdir(path)):
                    z.write(os.path.join(path, name), name)
            self.reply(200, archive.getvalue(), "application/zip")
        elif os.path.isfile(path):
            with open(path, "rb") as f:
                self.reply(200, f.read(), "application/octet-stream")
        else:
            self.reply(404, b"Not found", "text/plain")

    def do_POST(self):
        ops = SERVICES.get(self.path.split("?")[0])
        if ops is None:
            self.reply(404, b"Not found", "text/plain")
            return
        length = int(self.headers.get("Content-Length", 0))
        try:
            request = ET.fromstring(self.rfile.read(length))
            op = request.find("{%s}Body" % SOAP)[0]
            name = local(op.tag)
        except (ET.ParseError, IndexError, TypeError):
            self.fault("s:Client", "The request is not a SOAP message.")
            return
        if name not in ops:
            self.fault("s:Client", "The operation '%s' is not supported by this service." % name)
            return
        self.store.request.base = "http://%s" % (self.headers.get("Host") or "127.0.0.1:%d" % self.server.server_port)
        code, out = getattr(self.store, name)(parse(op) or {})
        body = "<%sResult>%d</%sResult>" % (name, code, name)
        if out is not None:
            body += write(out[0], out[1], OPS_NS)
        self.reply(200, envelope('<%sResponse xmlns="%s">%s</%sResponse>' % (name, OPS_NS, body, name)))

    def fault(self, code, message):
        self.reply(500, envelope("<s:Fault><faultcode>%s</faultcode><faultstring>%s</faultstring><detail/></s:Fault>"
                                 % (code, escape(message))))

    def reply(self, status, payload, kind="text/xml; charset=utf-8"):
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(payload)))
        self.end_headers()
        self.wfile.write(payload)

    def log_message(self, fmt, *args):
        pass


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8090)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "urs.json"))
    parser.add_argument("--files", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "urs-files"))
    parser.add_argument("--reports", help="folder for uploaded health reports (default: a new temp folder)")
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as f:
        data = json.load(f)
    reports = args.reports or tempfile.mkdtemp(prefix="urs-reports-")
    os.makedirs(reports, exist_ok=True)
    Handler.store = Store(data, reports, args.files)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("URS stand-in on http://127.0.0.1:%d/ (reports in %s)" % (args.port, reports), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
