#!/usr/bin/env bash
# Stand-in for the fiscal printer and its serial line: no part of the library.
#   impresora.sh shim         builds the pty shim and prints the path to set in LD_PRELOAD
#   impresora.sh start [DIR]  starts the virtual line (socat) and the stand-in printer on it
#   impresora.sh stop [DIR]   stops them
# DIR (default /tmp/impresora-fiscal) holds the line's two ends, the printer's log and the pids.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
dir=${2:-/tmp/impresora-fiscal}
shim="$here/obj/libptyshim.so"

build_shim() {
    if [ ! -f "$shim" ] || [ "$here/ptyshim.c" -nt "$shim" ]; then
        mkdir -p "$here/obj"
        gcc -shared -fPIC -O2 -Wall -o "$shim" "$here/ptyshim.c" -ldl
    fi
}

case "${1:-}" in
shim)
    build_shim
    echo "$shim"
    ;;
start)
    build_shim
    dotnet build "$here/ImpresoraFiscal" -nologo -v q >/dev/null
    mkdir -p "$dir"
    socat "pty,raw,echo=0,link=$dir/ttyHOST" "pty,raw,echo=0,link=$dir/ttyIMPRESORA" &
    echo $! > "$dir/pids"
    for _ in $(seq 50); do [ -e "$dir/ttyIMPRESORA" ] && [ -e "$dir/ttyHOST" ] && break; sleep 0.1; done
    mono "$here/ImpresoraFiscal/bin/Debug/net48/ImpresoraFiscal.exe" "$dir/ttyIMPRESORA" > "$dir/impresora.log" &
    echo $! >> "$dir/pids"
    echo "port to open: $dir/ttyHOST"
    echo "LD_PRELOAD=$shim"
    echo "the printer's exchanges: $dir/impresora.log"
    ;;
stop)
    [ -f "$dir/pids" ] && kill $(cat "$dir/pids") 2>/dev/null || true
    rm -rf "$dir"
    ;;
*)
    echo "usage: $0 shim | start [DIR] | stop [DIR]" >&2
    exit 2
    ;;
esac
