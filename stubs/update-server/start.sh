#!/bin/bash
# Starts the stand-in update server on 127.0.0.1:8765 (the address App.config names): builds the
# served files into DIR (default <temp>/security-update-server) and serves DIR over plain HTTP
# until stopped.   usage: stubs/update-server/start.sh [DIR]
here="$(cd "$(dirname "$0")" && pwd)"
dir="${1:-${TMPDIR:-/tmp}/security-update-server}"
python3 "$here/build_update.py" "$dir" || exit 1
exec python3 -m http.server 8765 --bind 127.0.0.1 --directory "$dir"
