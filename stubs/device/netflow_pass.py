#!/usr/bin/env python3
# Stands in for: a router's NetFlow MIB agent (the vendor flow MIB subtree 1.3.6.1.4.1.9.9.387
# that the configurator reads and writes). A net-snmp `pass` program for snmpd:
#   netflow_pass.py STATEFILE -g OID | -n OID | -s OID TYPE VALUE
# Values live in STATEFILE (JSON, created from netflow.json beside this script), read afresh for
# every request; a SET changes it. Note: snmpd reuses the output of its last pass command when the
# very same command comes again within 30 s, so after editing STATEFILE from outside, make one
# other request to the subtree first (DeviceFixture.ResetState does).
#
# Objects served (columns as the configurator's MibObjects name them):
#   .387.1.1.1.1.1.<ifIndex>            INTEGER rw  flow direction per interface: 0 none, 1 ingress,
#                                                   2 egress, 3 both (one row per kernel ifIndex,
#                                                   which is snmpd's ifIndex)
#   .387.1.1.2.1.2.0                    INTEGER rw  cache enable (1 true, 2 false)
#   .387.1.2.1.1.<c>.<t>  t = 0 or 1    export table, both instances show the same values:
#                                       c=1 Gauge32 rw export version (1, 5 or 9)
#                                       c=2,3,4 INTEGER rw peer-AS / origin-AS / BGP next hop (1 true, 2 false)
#   .387.1.2.2.0                        Gauge32 ro  maximum number of collectors
#   .387.1.2.3.1.<c>.<t>.1.4.<a>.<b>.<c>.<d>.<port>   collector table, index cache type t,
#                                       address type 1 (ipv4), address length 4, address, port:
#                                       c=2 IpAddress ro, c=3 Gauge32 ro port,
#                                       c=4 INTEGER rw RowStatus (1 active; set 4 createAndGo,
#                                       5 createAndWait, 6 destroy, 1 active, 2 notInService)
import json
import os
import sys

BASE = (1, 3, 6, 1, 4, 1, 9, 9, 387)
DIRECTION = BASE + (1, 1, 1, 1, 1)
CACHE_ENABLE = BASE + (1, 1, 2, 1, 2, 0)
EXPORT = BASE + (1, 2, 1, 1)
MAX_COLLECTORS = BASE + (1, 2, 2, 0)
COLLECTOR = BASE + (1, 2, 3, 1)
EXPORT_KEYS = {1: "export_version", 2: "peer_as", 3: "origin_as", 4: "bgp_next_hop"}
SEED = os.path.join(os.path.dirname(os.path.abspath(__file__)), "netflow.json")


def oid_text(oid):
    return "." + ".".join(str(x) for x in oid)


def parse_oid(text):
    try:
        return tuple(int(x) for x in text.strip().strip(".").split(".") if x != "")
    except ValueError:
        return ()


def load(path):
    if not os.path.exists(path):
        with open(SEED) as f:
            state = json.load(f)
        save(path, state)
        return state
    with open(path) as f:
        return json.load(f)


def save(path, state):
    tmp = path + ".tmp"
    with open(tmp, "w") as f:
        json.dump(state, f, indent=1, sort_keys=True)
    os.replace(tmp, path)


def if_indexes():
    result = []
    try:
        for name in os.listdir("/sys/class/net"):
            try:
                with open(os.path.join("/sys/class/net", name, "ifindex")) as f:
                    result.append(int(f.read().strip()))
            except (OSError, ValueError):
                pass
    except OSError:
        pass
    return sorted(result)


def collector_index(key):
    """'t.a.b.c.d.port' -> (t, 1, 4, a, b, c, d, port)"""
    parts = tuple(int(x) for x in key.split("."))
    return (parts[0], 1, 4) + parts[1:]


def objects(state):
    """All (oid, type, value) of the subtree, sorted by OID."""
    rows = []
    directions = state.get("directions", {})
    for index in if_indexes():
        rows.append((DIRECTION + (index,), "integer", int(directions.get(str(index), 0))))
    rows.append((CACHE_ENABLE, "integer", int(state["cache_enable"])))
    for column, key in EXPORT_KEYS.items():
        for instance in (0, 1):
            rows.append((EXPORT + (column, instance), "gauge" if column == 1 else "integer", int(state[key])))
    rows.append((MAX_COLLECTORS, "gauge", int(state["max_collectors"])))
    for key, status in state.get("collectors", {}).items():
        index = collector_index(key)
        rows.append((COLLECTOR + (2,) + index, "ipaddress", ".".join(str(x) for x in index[3:7])))
        rows.append((COLLECTOR + (3,) + index, "gauge", index[7]))
        rows.append((COLLECTOR + (4,) + index, "integer", int(status)))
    rows.sort(key=lambda r: r[0])
    return rows


def answer(row):
    print(oid_text(row[0]))
    print(row[1])
    print(row[2])


def parse_int(value):
    return int(value.strip().strip('"'), 0)


def do_set(state, oid, kind, value):
    """Returns None on success, else a net-snmp pass error word."""
    try:
        number = parse_int(value) if kind in ("integer", "gauge", "unsigned") else None
    except ValueError:
        return "wrong-type"

    if oid[:len(DIRECTION)] == DIRECTION and len(oid) == len(DIRECTION) + 1:
        if oid[-1] not in if_indexes():
            return "no-creation"
        if kind != "integer":
            return "wrong-type"
        if number not in (0, 1, 2, 3):
            return "wrong-value"
        state.setdefault("directions", {})[str(oid[-1])] = number
        return None
    if oid == CACHE_ENABLE:
        if kind != "integer":
            return "wrong-type"
        if number not in (1, 2):
            return "wrong-value"
        state["cache_enable"] = number
        return None
    if oid[:len(EXPORT)] == EXPORT and len(oid) == len(EXPORT) + 2 and oid[-2] in EXPORT_KEYS and oid[-1] in (0, 1):
        column = oid[-2]
        if column == 1:
            if kind not in ("gauge", "unsigned"):
                return "wrong-type"
            if number not in (1, 5, 9):
                return "wrong-value"
        else:
            if kind != "integer":
                return "wrong-type"
            if number not in (1, 2):
                return "wrong-value"
        state[EXPORT_KEYS[column]] = number
        return None
    if oid == MAX_COLLECTORS:
        return "not-writable"
    if oid[:len(COLLECTOR)] == COLLECTOR and len(oid) > len(COLLECTOR):
        column, index = oid[len(COLLECTOR)], oid[len(COLLECTOR) + 1:]
        if column in (2, 3):
            return "not-writable"
        if column != 4 or len(index) != 8 or index[1:3] != (1, 4) \
                or any(x > 255 for x in index[3:7]) or index[7] > 65535:
            return "no-creation"
        if kind != "integer":
            return "wrong-type"
        key = ".".join(str(x) for x in (index[0],) + index[3:])
        collectors = state.setdefault("collectors", {})
        exists = key in collectors
        if number == 6:
            collectors.pop(key, None)
        elif number in (4, 5):
            if exists:
                return "inconsistent-value"
            if len(collectors) >= int(state["max_collectors"]):
                return "resource-unavailable"
            collectors[key] = 1 if number == 4 else 2
        elif number in (1, 2):
            if not exists:
                return "inconsistent-value"
            collectors[key] = number
        else:
            return "wrong-value"
        return None
    return "not-writable"


def main(argv):
    if len(argv) < 4:
        sys.stderr.write("usage: netflow_pass.py STATEFILE -g|-n OID | -s OID TYPE VALUE\n")
        return 1
    path, mode, oid = argv[1], argv[2], parse_oid(argv[3])
    state = load(path)
    if mode == "-g":
        for row in objects(state):
            if row[0] == oid:
                answer(row)
                break
    elif mode == "-n":
        for row in objects(state):
            if row[0] > oid:
                answer(row)
                break
    elif mode == "-s":
        if len(argv) < 6:
            print("wrong-type")
            return 0
        error = do_set(state, oid, argv[4], " ".join(argv[5:]))
        if error:
            print(error)
        else:
            save(path, state)
    return 0


if __name__ == "__main__":
    sys.exit(main(sys.argv))
