# Network namespaces for every run that can reach the device scan's broadcast (DEVELOPERS.md,
# "Safety of the network"): $APP_NS is the program's side, $DEV_NS the stand-in devices' side,
# joined by one veth pair with private addresses on that pair only. Sourced by test.sh and start.sh.
APP_NS=xcfg-app-$$
DEV_NS=xcfg-dev-$$
APP_ADDR=10.213.0.1
DEV_ADDR=10.213.0.2

netns_up() {
    ip netns add "$APP_NS"
    ip netns add "$DEV_NS"
    ip link add "xa$$" type veth peer name "xd$$"
    ip link set "xa$$" netns "$APP_NS"
    ip link set "xd$$" netns "$DEV_NS"
    ip -n "$APP_NS" addr add "$APP_ADDR/24" dev "xa$$"
    ip -n "$DEV_NS" addr add "$DEV_ADDR/24" dev "xd$$"
    for ns in "$APP_NS" "$DEV_NS"; do
        ip -n "$ns" link set lo up
    done
    ip -n "$APP_NS" link set "xa$$" up
    ip -n "$DEV_NS" link set "xd$$" up
}

netns_down() {
    for pid in $(ip netns pids "$APP_NS" 2>/dev/null) $(ip netns pids "$DEV_NS" 2>/dev/null); do
        kill "$pid" 2>/dev/null || true
    done
    sleep 1
    ip netns del "$APP_NS" 2>/dev/null || true
    ip netns del "$DEV_NS" 2>/dev/null || true
}
