#!/usr/bin/env bash
# Starts the program as a user runs it: builds, starts the quotation server stand-in on a free
# local port, and runs the Excel stand-in with the BelteRia add-in on a sheet for some seconds.
# Usage: bash start.sh [sheet file] [quotes file] [seconds]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
sheet=$(realpath "${1:-$here/stubs/Excel/sample.sheet}")
quotes=$(realpath "${2:-$here/stubs/MdcServer/sample.quotes}")
seconds=${3:-8}
bash "$here/build.sh"
export MONO_IOMAP=all
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
mono "$here/stubs/MdcServer/bin/Debug/net48/MdcServer.exe" "$port" "$quotes" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
export MDC_DOMAIN="127.0.0.1:$port"
mono "$here/stubs/Excel/bin/Debug/net48/Excel.exe" "$sheet" "$seconds"
