#!/usr/bin/env bash
# Lays the device folders and data files that the shell's start needs under Mono (MONO_IOMAP=all maps
# "\Hard Disk\..." to "/Hard Disk/..." but does not fold case, so the spellings the code uses are linked
# to one folder), and the registry key the start writes to. Nothing here unlocks anything.
#   bash 026_DorvodorProlinkShell/setup-device.sh [OUT]   (OUT: the build output, default out/; root "/" and Mono's
#   registry, DEVICE_ROOT and MONO_REGISTRY_PATH override)
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=$(cd "${1:-$here/../out}" 2>/dev/null && pwd || true)
disk="${DEVICE_ROOT:-}/Hard Disk"
reg="${MONO_REGISTRY_PATH:-/etc/mono/registry}"

link() { [ -e "$2" ] || [ -L "$2" ] || ln -s "$1" "$2"; }

mkdir -p "$disk/Dorvodor/xVDS/OEM" "$disk/Dorvodor/xVDS/Tests" "$disk/Dorvodor/InstallFiles" "$disk/Dorvodor/UninstallFiles"
link "Hard Disk" "${DEVICE_ROOT:-}/hard disk"
link Dorvodor "$disk/dorvodor"
link Dorvodor "$disk/DORVODOR"
link xVDS "$disk/Dorvodor/xvds"
link OEM "$disk/Dorvodor/xVDS/oem"
# The GUI extension tests start the plug-in finder from the xVDS folder.
[ -z "$out" ] || [ ! -e "$out/PluginFinder.exe" ] || link "$out/PluginFinder.exe" "$disk/Dorvodor/xVDS/PluginFinder.exe"
# Beside it the libraries it loads; in Tests the plug-in assemblies and the libraries they load; the shell
# copies the plug-in to \Windows before it loads it.
for f in Dorvodor.IQ.PluginSupport.dll Dorvodor.IQ.Xvds.dll Dorvodor.IQ.Xvds.dll.config; do
    [ -z "$out" ] || [ ! -e "$out/$f" ] || link "$out/$f" "$disk/Dorvodor/xVDS/$f"
done
for f in "$out"/*.dll "$out"/*.dll.config; do
    case "${f##*/}" in *Tests*|xunit*|Microsoft.TestPlatform*|Microsoft.VisualStudio*|testhost*) continue;; esac
    [ -z "$out" ] || [ ! -e "$f" ] || link "$f" "$disk/Dorvodor/xVDS/Tests/${f##*/}"
done
mkdir -p "${DEVICE_ROOT:-}/Windows"
# Mono's loader takes "\Hard Disk\..." and "\Windows\..." as relative to the current folder (out/, where the program
# starts), so the plug-in finder's and the plug-in's libraries are found from there through these links.
for d in "Hard Disk" Windows; do [ -z "$out" ] || link "/$d" "$out/$d"; done
# The engine keeps its calibration files here (the folder it names to the calibrations manager).
mkdir -p "$disk/Dorvodor/xVDS/Calibrations"
[ -e "$disk/Dorvodor/xVDS/eula.rtf" ] || cp "$here/device/eula.rtf" "$disk/Dorvodor/xVDS/eula.rtf"
# The fault view writes the Repair-Connect pages it shows into the device's \Windows folder.
mkdir -p "${DEVICE_ROOT:-}/Windows"

# The start marks the system proxy settings as kept under HKLM\Software\Microsoft\Internet Explorer.
mkdir -p "$reg/LocalMachine/software/microsoft/internet explorer"
# The file lists find the USB drive and the SD card through the storage manager's profiles.
for p in "usbhdprofile:USB Hard Disk" "sdmemory:Storage Card"; do
    d="$reg/LocalMachine/system/storagemanager/profiles/${p%%:*}"
    mkdir -p "$d" "${DEVICE_ROOT:-}/${p#*:}"
    [ -e "$d/values.xml" ] || printf '<values>\n<value name="Folder"\ntype="string">%s</value>\n</values>\n' "${p#*:}" > "$d/values.xml"
done
# The adapter's settings that bus diagnostics reads, as the tests lay them.
mkdir -p "$disk/Dorvodor/xVDS/Ini"
[ -e "$disk/Dorvodor/xVDS/xvds.ini" ] || printf '[RP1210a]\r\nDefault=DGDPA\r\nDGDPA=DGDPA5MA.dll\r\n' > "$disk/Dorvodor/xVDS/xvds.ini"
[ -e "$disk/Dorvodor/xVDS/Ini/AppConfig.ini" ] || printf '[Device IDs]\r\nDGDPA_J1939=1\r\nDGDPA_J19392=2\r\nDGDPA_J19393=\r\nDGDPA_J1708=1\r\n' > "$disk/Dorvodor/xVDS/Ini/AppConfig.ini"
# Where the vehicle applications keep calibration files and the health reports waiting for upload.
mkdir -p "$disk/Dorvodor/xVDS/Calibrations" "$disk/Dorvodor/xVDS/VehicleHealthReportsToTransfer"
# The troubleshooting tips of module 7 (the vehicle of GUIAPI.lost-module.txt).
mkdir -p "$disk/Dorvodor/xVDS/OEM/cc000007/Code Tips"
[ -e "$disk/Dorvodor/xVDS/OEM/cc000007/Code Tips/TroubleshooterTableOfContents.html" ] || cp "$here/device/TroubleshooterTableOfContents.html" "$disk/Dorvodor/xVDS/OEM/cc000007/Code Tips/"
# The network adapters' TCP/IP keys (Ethernet FEC1, the wireless adapter SDIO87871), on DHCP at first.
for a in fec1 sdio87871; do
    d="$reg/LocalMachine/comm/$a/parms/tcpip"
    mkdir -p "$d"
    [ -e "$d/values.xml" ] || printf '<values>\n<value name="EnableDHCP"\ntype="int">1</value>\n</values>\n' > "$d/values.xml"
done
[ -e "$reg/LocalMachine/comm/sdio87871/values.xml" ] || printf '<values>\n<value name="Wireless"\ntype="int">1</value>\n</values>\n' > "$reg/LocalMachine/comm/sdio87871/values.xml"
# Advanced Tools' PDF Viewer starts the PDF viewer stand-in.
mkdir -p "$disk/Dorvodor/xVDS/PDFViewer"
[ -z "$out" ] || [ ! -e "$out/PdfViewer.exe" ] || link "$out/PdfViewer.exe" "$disk/Dorvodor/xVDS/PDFViewer/PdfViewer.exe"
# Cabs are installed and removed by the stand-ins for the device's wceload.exe and unload.exe; downloaded
# logo archives go to the device's \Temp.
mkdir -p "${DEVICE_ROOT:-}/Windows/AppMgr" "${DEVICE_ROOT:-}/Temp"
link "$here/../stubs/wince/wceload.py" "${DEVICE_ROOT:-}/Windows/wceload.exe"
link "$here/../stubs/wince/unload.py" "${DEVICE_ROOT:-}/Windows/unload.exe"
