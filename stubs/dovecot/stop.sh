#!/usr/bin/env bash
# Stops the test/run stand-in for the real POP3 server that Phalanx proxies to (started by start.sh).
#   stubs/dovecot/stop.sh [rundir]      (or DOVECOT_RUNDIR=...)
# The rundir itself stays (logs); remove it when it is no longer wanted.
set -eu
rundir=${1:-${DOVECOT_RUNDIR:?usage: stop.sh <rundir>}}
pidfile=$rundir/base/master.pid
[ -f "$pidfile" ] || { echo "stop.sh: no dovecot running in $rundir" >&2; exit 0; }
pid=$(cat "$pidfile")
kill "$pid" 2>/dev/null || exit 0
for i in $(seq 100); do kill -0 "$pid" 2>/dev/null || exit 0; sleep 0.1; done
echo "stop.sh: dovecot ($pid) did not stop" >&2; exit 1
