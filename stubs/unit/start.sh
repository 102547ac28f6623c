#!/bin/sh
# Stands in for plugging the instrument in: makes a socat pseudo-terminal pair, runs unit.py
# (the unit) on one end, and writes the registry entries the unit's USB serial driver would
# make (UnitRegistry.exe), pointing the program at the other end, run/host. Also builds
# run/ptyioctl.so, the LD_PRELOAD library the program's process needs to open that
# pseudo-terminal as a serial port. Everything runs in the background; stop.sh stops it.
# HKEY_LOCAL_MACHINE under mono is /etc/mono/registry/LocalMachine (root only); when
# MONO_REGISTRY_PATH is set, the entries go there instead (the program must then get it too).
# UNIT_EEPROM=<file> keeps the EEPROM image in <file> instead of eeprom.bin here.
# UNIT=<n> (1..9) plugs in one more unit: its own pair under run<n>, on \Device\Silabser<n>.
set -e
dir=$(cd "$(dirname "$0")" && pwd)
run=$dir/run${UNIT#0}
"$dir/stop.sh"
mkdir -p "$run"
gcc -shared -fPIC -o "$run/ptyioctl.so" "$dir/ptyioctl.c" -ldl
mcs -nologo -r:Mono.Posix -out:"$run/UnitRegistry.exe" "$dir/UnitRegistry.cs"
socat pty,raw,echo=0,link="$run/host" pty,raw,echo=0,link="$run/unit" </dev/null >"$run/socat.log" 2>&1 &
echo $! >"$run/socat.pid"
i=0
while [ ! -e "$run/host" ] || [ ! -e "$run/unit" ]; do
    i=$((i + 1)); [ $i -le 50 ] || { echo "socat did not start" >&2; exit 1; }
    sleep 0.1
done
python3 "$dir/unit.py" "$run/unit" ${UNIT_EEPROM:+"$UNIT_EEPROM"} </dev/null >"$run/unit.log" 2>&1 &
echo $! >"$run/unit.pid"
mono "$run/UnitRegistry.exe" set "$run/host" ${UNIT:-0}
echo "unit on $run/host"
