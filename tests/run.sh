#!/usr/bin/env bash
# Builds every project, then runs the tests inside a network namespace of their own (run as root).
# The printer search sends multicast on every interface but loopback: in the namespace the only
# such interfaces are two veth pairs, one address each, and the stand-in printers announce
# themselves on 192.0.2.11 and 198.51.100.11. The stand-ins answer SNMP on loopback, 127.0.0.x.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build DralaRia.sln -c Release

ns="dralaria-tests-$$"
trap 'ip netns del "$ns" 2>/dev/null || true' EXIT
ip netns add "$ns"
ip -n "$ns" link set lo up
ip -n "$ns" link add drt0 type veth peer name drt1
ip -n "$ns" link add drt2 type veth peer name drt3
ip -n "$ns" addr add 192.0.2.10/24 dev drt0
ip -n "$ns" addr add 192.0.2.11/24 dev drt1
ip -n "$ns" addr add 198.51.100.10/24 dev drt2
ip -n "$ns" addr add 198.51.100.11/24 dev drt3
for link in drt0 drt1 drt2 drt3; do
    ip -n "$ns" link set "$link" up
done
ip -n "$ns" route add 224.0.0.0/4 dev drt0

# MONO_IOMAP lets the program's Windows paths (with backslashes) stand under Mono.
ip netns exec "$ns" env DRALARIA_PRINTER_HOSTS="192.0.2.11 198.51.100.11" MONO_IOMAP=all \
    dotnet test DralaRia.sln -c Release --no-build "$@"
