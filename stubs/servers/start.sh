#!/usr/bin/env bash
# Starts the local stand-in servers on 127.0.0.1 in the background (URS, RepairConnect, M1, IQ Registration), one port each:
#   bash stubs/servers/start.sh [URS_PORT] [REPAIRCONNECT_PORT] [M1_PORT] [IQWS_PORT]  (defaults 8090 8091 8092 8093)
# Their process ids go to stubs/servers/servers.pid; `kill $(cat stubs/servers/servers.pid)` stops them.
here=$(cd "$(dirname "$0")" && pwd)
python3 "$here/urs.py" --port "${1:-8090}" & pids=$!
python3 "$here/repairconnect.py" --port "${2:-8091}" & pids="$pids $!"
python3 "$here/m1.py" --port "${3:-8092}" & pids="$pids $!"
python3 "$here/iqws.py" --port "${4:-8093}" & pids="$pids $!"
echo "$pids" > "$here/servers.pid"
echo "stand-in servers: URS http://127.0.0.1:${1:-8090}/  RepairConnect http://127.0.0.1:${2:-8091}/  M1 http://127.0.0.1:${3:-8092}/  IQ Registration http://127.0.0.1:${4:-8093}/"
