#!/usr/bin/env bash
# Builds Phalanx and its tests, starts the dovecot stand-in (ports from DOVECOT_POP3_PORT/DOVECOT_POP3S_PORT,
# default 11110/11995), then runs the tests with the xunit console runner under Mono and stops dovecot.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Phalanx.Tests/Phalanx.Tests.csproj -nologo -v q
dotnet build stubs/SamplePlugin/SamplePlugin.csproj -nologo -v q
out=tests/Phalanx.Tests/bin/Debug/net48
rundir=$(mktemp -d /tmp/phalanx-dovecot.XXXXXX)
trap 'stubs/dovecot/stop.sh "$rundir"; rm -rf "$rundir"' EXIT
dovecot_env=$(stubs/dovecot/start.sh "$rundir")
eval "$dovecot_env"
unshare -m sh -c 'mount --bind tests/Phalanx.Tests/dnsbl.hosts /etc/hosts && exec xvfb-run -a mono "$0/runner/xunit.console.exe" "$0/Phalanx.Tests.dll" -noshadow' "$out" | tee /tmp/phalanx-tests.log
rc=${PIPESTATUS[0]}
awk '/Total:/ { for (i = 1; i <= NF; i++) { if ($i == "Total:") t = $(i+1); if ($i == "Failed:") f = $(i+1); if ($i == "Errors:") e = $(i+1) } }
     END { gsub(",", "", t); gsub(",", "", f); gsub(",", "", e); print (t - f - e) " passed, " (f + e) " failed" }' /tmp/phalanx-tests.log
exit $rc
