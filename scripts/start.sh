#!/usr/bin/env bash
# Builds and starts the program: the X-Net server stand-in with its sample device table on the
# devices' side of a namespace pair, the launcher on the program's side (scripts/netns.sh).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build XCfg.sln -nologo -v q
# Not beside a test run: the stand-in lists its serial ports in the machine's Mono registry.
exec 9>/tmp/xcfg-test.lock
flock 9
. scripts/netns.sh
trap netns_down EXIT
netns_up
if [ -z "${DISPLAY:-}" ]; then
    ip netns exec "$APP_NS" Xvfb :72 -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
    export DISPLAY=:72
fi
exec 8< <(ip netns exec "$DEV_NS" mono stubs/XNetServer/bin/Debug/net48/XNetServer.exe stubs/XNetServer/devices.txt)
read -r -t 30 -u 8 _
ip netns exec "$APP_NS" env DISPLAY="$DISPLAY" MONO_IOMAP=all XNET_SERVER="$DEV_ADDR" mono Launcher/bin/Debug/net48/Launcher.exe
