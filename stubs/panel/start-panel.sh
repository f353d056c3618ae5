#!/bin/bash
# Starts the EX3001 panel stand-in: a pseudo-terminal pair made with socat, one end linked as a USB
# serial port the program finds (default /dev/ttyUSB7), the panel program answering on the other.
#   stubs/panel/start-panel.sh [memory file] [port] [reply delay ms]   (stop it: kill <printed pids>)
set -e
here="$(cd "$(dirname "$0")" && pwd)"
memory="${1:-$here/memory.txt}"
port="${2:-/dev/ttyUSB7}"
panel_end="/tmp/ex3001-panel-$(basename "$port")"
gcc -shared -fPIC -o "$here/modemlines.so" "$here/modemlines.c" -ldl
dotnet build -v q -nologo "$here/PanelStandIn.csproj" >/dev/null
rm -f "$port" "$panel_end"
socat pty,raw,echo=0,link="$port" pty,raw,echo=0,link="$panel_end" &
socat_pid=$!
for i in $(seq 50); do [ -e "$port" ] && [ -e "$panel_end" ] && break; sleep 0.1; done
mono "$here/bin/Debug/net48/PanelStandIn.exe" "$panel_end" "$memory" "${3:-0}" > "/tmp/ex3001-panel.log" 2>&1 &
echo "panel stand-in on $port (socat $socat_pid, panel $!)"
