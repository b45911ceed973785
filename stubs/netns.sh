#!/usr/bin/env bash
# Stand-in for the printers' LAN: two network namespaces joined by a veth pair, so that the
# tool's DHCP answers and broadcasts never leave them. The tool runs in lst-app (10.77.0.1),
# the printer stand-ins in lst-printers (10.77.0.2). Safe to run again; needs root.
set -euo pipefail
if ! ip netns list | grep -qw lst-app; then
  ip netns add lst-app
  ip netns add lst-printers
  ip link add lst-veth0 type veth peer name lst-veth1
  ip link set lst-veth0 netns lst-app
  ip link set lst-veth1 netns lst-printers
  ip -n lst-app addr add 10.77.0.1/24 dev lst-veth0
  ip -n lst-printers addr add 10.77.0.2/24 dev lst-veth1
  for ns in lst-app:lst-veth0 lst-printers:lst-veth1; do
    ip -n "${ns%%:*}" link set lo up
    ip -n "${ns%%:*}" link set "${ns#*:}" up
    ip -n "${ns%%:*}" route add 255.255.255.255 dev "${ns#*:}"
  done
fi
