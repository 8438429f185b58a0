#!/bin/sh
# Stand-in for Unzip.exe beside the program: extracts the zip ($1) into the folder ($2) with Debian's unzip.
# The code writes Windows paths; their backslashes become slashes, as MONO_IOMAP does for Mono.
exec unzip -o -q "$(printf '%s' "$1" | tr '\\' /)" -d "$(printf '%s' "$2" | tr '\\' /)"
