#!/usr/bin/env bash
# Builds every part, then runs every test inside network namespaces that this run makes itself.
# Arguments are handed to dotnet test (a project path, --filter ...); with none, the whole solution.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build XCfg.sln -nologo -v q
# One run at a time: the stand-in lists its serial ports in the machine's Mono registry.
exec 9>/tmp/xcfg-test.lock
flock 9
. scripts/netns.sh
trap netns_down EXIT
netns_up
ip netns exec "$APP_NS" Xvfb :71 -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
# The X-Net server stand-in and its devices (tests/devices.txt) answer from the devices' side.
exec 8< <(ip netns exec "$DEV_NS" mono stubs/XNetServer/bin/Debug/net48/XNetServer.exe tests/devices.txt)
read -r -t 30 -u 8 _
sleep 1
[ $# -gt 0 ] || set -- XCfg.sln
log=$(mktemp)
status=0
ip netns exec "$APP_NS" env DISPLAY=:71 XNET_SERVER="$DEV_ADDR" APP_ADDR="$APP_ADDR" dotnet test --no-build -m:1 "$@" 2>&1 | tee "$log" || status=$?
# One closing line for all the test assemblies.
awk '/(Passed|Failed)!  - / { for (i = 1; i < NF; i++) { if ($i == "Failed:") f += $(i + 1); if ($i == "Passed:") p += $(i + 1) } }
     END { printf "%d passed, %d failed\n", p, f }' "$log"
rm -f "$log"
exit $status
