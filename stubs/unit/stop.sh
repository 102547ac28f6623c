#!/bin/sh
# Stands in for unplugging the instrument: stops what start.sh started (unit.py and its socat
# pair, by their saved process ids) and removes the unit's registry entries, so the program
# starts in its demo mode again. UNIT=<n> unplugs the unit that UNIT=<n> start.sh plugged in.
dir=$(cd "$(dirname "$0")" && pwd)
run=$dir/run${UNIT#0}
for p in unit socat; do
    if [ -f "$run/$p.pid" ]; then
        kill "$(cat "$run/$p.pid")" 2>/dev/null
        rm -f "$run/$p.pid"
    fi
done
if [ -f "$run/UnitRegistry.exe" ]; then
    mono "$run/UnitRegistry.exe" remove ${UNIT:-0}
fi
exit 0
