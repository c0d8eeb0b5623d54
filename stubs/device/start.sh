#!/bin/bash
# Stands in for: switching on the network device (a router that answers SNMP and exports NetFlow).
# Starts Debian's snmpd with snmpd.conf on udp 127.0.0.1:161, plus the `pass` program
# netflow_pass.py for the NetFlow MIB subtree 1.3.6.1.4.1.9.9.387 (state reset from netflow.json
# on every start), and, when asked, softflowd exporting the loopback traffic as NetFlow v5.
#
# usage: start.sh [--softflowd PORT]
#   Prints one line "<name> <pid>" for each process it started (snmpd, softflowd), once snmpd
#   answers. If something already answers SNMP on 127.0.0.1:161, snmpd is not started and no line
#   is printed for it (so the caller kills nothing). Exit status 1 if a start fails.
#   Stop with stop.sh PID... (or stop.sh alone: the pids this script recorded in the run dir).
# Environment: DEVICE_RUN_DIR, the run directory (default /tmp/netflow-device-<uid>): generated
#   pass.conf, snmpd's persistent dir (engine ID, v3 users), logs, pid files, and the NetFlow
#   state file netflow-state.json that SETs change.
set -u
DIR=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
RUN=${DEVICE_RUN_DIR:-/tmp/netflow-device-$(id -u)}
SOFTFLOWD_PORT=
while [ $# -gt 0 ]; do
    case "$1" in
        --softflowd) SOFTFLOWD_PORT=${2:?--softflowd needs a port}; shift 2 ;;
        *) echo "usage: $0 [--softflowd PORT]" >&2; exit 2 ;;
    esac
done
PATH=$PATH:/usr/sbin:/sbin
mkdir -p "$RUN"

answers() {
    snmpget -v2c -c public -t 0.5 -r 0 -On 127.0.0.1:161 .1.3.6.1.2.1.1.3.0 >/dev/null 2>&1
}

if ! answers; then
    rm -rf "$RUN/persist" "$RUN/netflow-state.json" "$RUN/snmpd.pid"
    mkdir -p "$RUN/persist"
    PYTHON=/usr/bin/python3
    [ -x "$PYTHON" ] || PYTHON=$(command -v python3)
    echo "pass .1.3.6.1.4.1.9.9.387 $PYTHON -S $DIR/netflow_pass.py $RUN/netflow-state.json" > "$RUN/pass.conf"
    # -f: stay in the foreground (so $! is snmpd), detached from the caller by setsid and the
    # redirections; -C: no system config files; -Lo: log to stdout (the log file).
    SNMP_PERSISTENT_DIR="$RUN/persist" MIBS= MIBDIRS=/nonexistent setsid snmpd -f -C -c "$DIR/snmpd.conf,$RUN/pass.conf" -Lo \
        -p "$RUN/snmpd.pid" </dev/null >"$RUN/snmpd.log" 2>&1 &
    SNMPD=$!
    for _ in $(seq 1 50); do
        if ! kill -0 "$SNMPD" 2>/dev/null; then
            echo "snmpd failed to start; see $RUN/snmpd.log:" >&2
            tail -n 5 "$RUN/snmpd.log" >&2
            exit 1
        fi
        answers && break
        sleep 0.2
    done
    if ! answers; then
        kill "$SNMPD" 2>/dev/null
        echo "snmpd does not answer on 127.0.0.1:161; see $RUN/snmpd.log" >&2
        exit 1
    fi
    echo "$SNMPD" > "$RUN/started-snmpd.pid"
    echo "snmpd $SNMPD"
fi

if [ -n "$SOFTFLOWD_PORT" ]; then
    # softflowd's ifIndex 1 is lo, as for snmpd; -d keeps it in the foreground so $! is its pid;
    # flows are exported at the latest 10 s after they start.
    setsid softflowd -d -i 1:lo -n "127.0.0.1:$SOFTFLOWD_PORT" -v 5 -t maxlife=10 -t expint=2 \
        -p "$RUN/softflowd-$SOFTFLOWD_PORT.pid" -c "$RUN/softflowd-$SOFTFLOWD_PORT.ctl" \
        </dev/null >"$RUN/softflowd-$SOFTFLOWD_PORT.log" 2>&1 &
    SOFTFLOWD=$!
    sleep 0.3
    if ! kill -0 "$SOFTFLOWD" 2>/dev/null; then
        echo "softflowd failed to start; see $RUN/softflowd-$SOFTFLOWD_PORT.log" >&2
        exit 1
    fi
    echo "$SOFTFLOWD" > "$RUN/started-softflowd-$SOFTFLOWD_PORT.pid"
    echo "softflowd $SOFTFLOWD"
fi
exit 0
