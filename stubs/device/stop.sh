#!/bin/bash
# Stands in for: switching off the network device. Stops what start.sh started, by pid.
# usage: stop.sh [PID...]   without PIDs: the pids start.sh recorded in the run dir
#   (DEVICE_RUN_DIR, default /tmp/netflow-device-<uid>).
set -u
RUN=${DEVICE_RUN_DIR:-/tmp/netflow-device-$(id -u)}
PIDS=("$@")
if [ ${#PIDS[@]} -eq 0 ]; then
    for f in "$RUN"/started-*.pid; do
        [ -f "$f" ] && PIDS+=("$(cat "$f")") && rm -f "$f"
    done
fi
for pid in "${PIDS[@]}"; do
    kill "$pid" 2>/dev/null || continue
    for _ in $(seq 1 25); do
        kill -0 "$pid" 2>/dev/null || break
        sleep 0.1
    done
    kill -9 "$pid" 2>/dev/null || true
done
exit 0
