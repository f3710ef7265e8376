#!/usr/bin/env bash
# Starts or stops the servers that AngleIDTester tests, on the loopback interface: Debian's dnsmasq
# as DHCP and TFTP boot server (stubs/dnsmasq.conf, TFTP root stubs/tftp) and the configuration
# server's stand-in (bin/ConfigServer/ConfigServer.exe, built by the solution). Ports 67 to 69 need root.
# Usage: bash stubs/servers.sh start|stop [dnsmasq|config]   (both when none is named)
set -u
stubs="$(cd "$(dirname "$0")" && pwd)"
run="${TMPDIR:-/tmp}/angleidtester-servers"
mkdir -p "$run"

stop() {
  local pid
  pid=$(cat "$run/$1.pid" 2>/dev/null) || return 0
  kill "$pid" 2>/dev/null
  for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
  rm -f "$run/$1.pid"
}

start() {
  stop "$1"
  case "$1" in
    dnsmasq)
      dnsmasq --conf-file="$stubs/dnsmasq.conf" --tftp-root="$stubs/tftp" --dhcp-leasefile="$run/dnsmasq.leases" \
        --pid-file="$run/dnsmasq.pid" --log-facility="$run/dnsmasq.log" ;;
    config)
      mono "$stubs/../bin/ConfigServer/ConfigServer.exe" >"$run/config.log" 2>&1 &
      echo $! >"$run/config.pid"
      for _ in $(seq 100); do grep -q listening "$run/config.log" && return 0; sleep 0.1; done
      echo "configuration server did not start: $(cat "$run/config.log")" >&2
      return 1 ;;
    *) echo "no server $1" >&2; return 2 ;;
  esac
}

case "${1:-}" in
  start|stop) for name in ${2:-dnsmasq config}; do "$1" "$name" || exit 1; done ;;
  *) echo "usage: $0 start|stop [dnsmasq|config]" >&2; exit 2 ;;
esac
