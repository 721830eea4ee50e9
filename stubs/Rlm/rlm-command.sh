#!/bin/sh
# Stand-in for a controller's RLM (remote LAN module), a device: the forced command of the stand-in's
# SSH server (see start.sh). It answers the power commands of RlmPowerController (GaldaLor.OM.Server.MetroCluster.Library) from a state
# file per RLM address (the address the client connected to), which holds "on" or "off":
#   power status | power on | power off   ->  prints the power state after the command
# Usage (set by start.sh): rlm-command.sh <state-dir>
dir="$1"
addr=$(echo "$SSH_CONNECTION" | cut -d' ' -f3)
file="$dir/power-$addr"
[ -f "$file" ] || echo on > "$file"
case "$SSH_ORIGINAL_COMMAND" in
  "power status") ;;
  "power on") echo on > "$file" ;;
  "power off") echo off > "$file" ;;
  "") echo "RLM $addr: commands: power status | power on | power off"; exit 0 ;;
  *) echo "RLM $addr: unknown command: $SSH_ORIGINAL_COMMAND" >&2; exit 1 ;;
esac
cat "$file"
