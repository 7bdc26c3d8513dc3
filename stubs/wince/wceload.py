#!/usr/bin/env python3
"""Stands in for Windows CE's cab installer, \\Windows\\wceload.exe, that the device runs to install a cab.

Reads a one-folder stored (uncompressed) cabinet, as 028 CabArchive does, and installs it as the
application its cabinfo.txt names ("Provider Application"): its files go to \\Program Files\\<Application>,
its setup DLL (*.999) to \\Windows\\AppMgr\\<name>.dll, the list of installed files to \\Windows\\AppMgr\\<name>.dat
and \\Windows\\<name>.unload (read by unload.exe), and the application's key SOFTWARE\\Apps\\<name> (with its
ApplicationId, ApplicationName and Version) to the registry (Mono's, under MONO_REGISTRY_PATH). "/delete 1" removes the cab afterwards.
Usage: wceload.exe [/noui] [/noaskdest] [/delete 0|1] CAB     (exit 0 when installed, else an error code)
"""
import os
import struct
import sys

ERROR_FILE_NOT_FOUND, ERROR_BAD_FORMAT = 2, 11
SETUP_FILES = (".000", ".999", ".sig")


def device_path(path):
    """A Windows CE path as MONO_IOMAP=all maps it to this machine."""
    return path.replace("\\", "/")


def read_cab(path):
    with open(path, "rb") as f:
        cab = f.read()
    signature, files_offset = struct.unpack_from("<I12xI", cab, 0)
    folders, count, flags = struct.unpack_from("<HHH", cab, 26)
    if signature != 0x4643534D or flags & 7 or folders != 1:
        raise ValueError("not a one-folder cabinet")
    data_offset, blocks, compression = struct.unpack_from("<IHH", cab, 36)
    if compression & 0x0F:
        raise ValueError("compressed cabinet")
    data, pos = b"", data_offset
    for _ in range(blocks):
        packed, = struct.unpack_from("<4xH", cab, pos)
        data += cab[pos + 8:pos + 8 + packed]
        pos += 8 + packed
    files, pos = {}, files_offset
    for _ in range(count):
        size, offset = struct.unpack_from("<II", cab, pos)
        end = cab.index(b"\0", pos + 16)
        files[cab[pos + 16:end].decode("utf-8")] = data[offset:offset + size]
        pos = end + 1
    return files


def registry_key(name):
    root = os.environ.get("MONO_REGISTRY_PATH") or "/etc/mono/registry"
    return os.path.join(root, "LocalMachine", "software", "apps", name.lower())


def main(args):
    delete = "/delete" in args and args[args.index("/delete") + 1] == "1"
    cab = device_path(args[-1]) if args else ""
    if not os.path.isfile(cab):
        return ERROR_FILE_NOT_FOUND
    try:
        files = read_cab(cab)
        info = dict(line.split("=", 1) for line in files["cabinfo.txt"].decode("utf-8").splitlines() if "=" in line)
        application = info["ApplicationName"].strip()
        name = "%s %s" % (info["ProviderName"].strip(), application)
    except (ValueError, KeyError, struct.error):
        return ERROR_BAD_FORMAT
    folder = "\\Program Files\\" + application
    os.makedirs(device_path(folder), exist_ok=True)
    os.makedirs("/Windows/AppMgr", exist_ok=True)
    installed = []
    for entry, content in files.items():
        if entry == "cabinfo.txt" or entry.lower().endswith(SETUP_FILES):
            if entry.lower().endswith(".999"):
                with open("/Windows/AppMgr/%s.dll" % name, "wb") as f:
                    f.write(content)
            continue
        installed.append(folder + "\\" + entry)
        with open(device_path(installed[-1]), "wb") as f:
            f.write(content)
    listing = "".join(p + "\n" for p in installed + [folder])
    for path in ("/Windows/AppMgr/%s.dat" % name, "/Windows/%s.unload" % name):
        with open(path, "w", encoding="utf-8") as f:
            f.write(listing)
    key = registry_key(name)
    os.makedirs(key, exist_ok=True)
    with open(os.path.join(key, "values.xml"), "w", encoding="utf-8") as f:
        f.write('<values>\n<value name="InstlDir"\ntype="string">%s</value>\n'
                '<value name="CmdFile"\ntype="string">\\Windows\\AppMgr\\%s.dat</value>\n'
                '<value name="IsvFile"\ntype="string">\\Windows\\AppMgr\\%s.dll</value>\n'
                '<value name="ApplicationId"\ntype="string">%s</value>\n<value name="ApplicationName"\ntype="string">%s</value>\n'
                '<value name="Version"\ntype="string">%s</value>\n</values>\n'
                % (folder, name, name, info["ApplicationId"].strip(), application, info["Version"].strip()))
    if delete:
        os.remove(cab)
    return 0


if __name__ == "__main__":
    sys.exit(main(sys.argv[1:]))
