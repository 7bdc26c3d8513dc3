#!/usr/bin/env python3
"""Stands in for Windows CE's \\Windows\\unload.exe, which removes an application that wceload.exe installed.

Deletes the files and folder listed in \\Windows\\<name>.unload, that list, \\Windows\\AppMgr\\<name>.dat and
.dll, and the registry key SOFTWARE\\Apps\\<name> (Mono's registry, under MONO_REGISTRY_PATH).
Usage: unload.exe "Provider Application"     (exit 0 when removed, 2 when the application is not installed)
"""
import os
import shutil
import sys

from wceload import device_path, registry_key


def main(args):
    name = " ".join(args)
    unload = "/Windows/%s.unload" % name
    if not name or not os.path.isfile(unload):
        return 2
    with open(unload, encoding="utf-8") as f:
        paths = [device_path(line.strip()) for line in f if line.strip()]
    for path in paths:
        if os.path.isdir(path):
            shutil.rmtree(path, ignore_errors=True)
        elif os.path.exists(path):
            os.remove(path)
    for path in (unload, "/Windows/AppMgr/%s.dat" % name, "/Windows/AppMgr/%s.dll" % name):
        if os.path.exists(path):
            os.remove(path)
    shutil.rmtree(registry_key(name), ignore_errors=True)
    return 0


if __name__ == "__main__":
    sys.exit(main(sys.argv[1:]))
