#!/usr/bin/env bash
# Starts the LAN setting tool as a user would, on a stand-in LAN (stubs/netns.sh): two printer
# stand-ins in the printers' namespace, the port creation tool stand-in beside the program, and
# the program in its own namespace under Mono (and Xvfb when there is no display).
# usage: bash stubs/start.sh [/ja]   (needs root; build first with dotnet build)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bin=$here/../src/LANSettingTool/LANSettingTool_ver200/bin/Debug/net48
bash "$here/netns.sh"
cp "$here/AddPortTool/bin/Debug/net48/AddPortTool.exe" "$bin/"
printer=$here/PrinterStandIn/bin/Debug/net48/PrinterStandIn.exe
ip netns exec lst-printers mono "$printer" 02:00:00:00:00:01 PX-101 10.77.0.21 255.255.255.0 10.77.0.254 &
ip netns exec lst-printers mono "$printer" 02:00:00:00:00:02 PX-202 10.77.0.22 255.255.255.0 10.77.0.254 &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
registry=$(mktemp -d)
cp -r "$here/registry/." "$registry"
run=(env MONO_IOMAP=all MONO_REGISTRY_PATH="$registry" mono "$bin/LANSettingTool.exe" "$@")
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a -s "-screen 0 1024x768x24" "${run[@]}"); fi
ip netns exec lst-app "${run[@]}"
