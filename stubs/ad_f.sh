#!/bin/sh
# Stand-in for OrderExe\ad_f.exe (ffmpeg for Windows): hands every call on to Debian's ffmpeg.
# The code writes Windows paths; their backslashes become slashes, as MONO_IOMAP does for Mono.
for arg; do set -- "$@" "$(printf '%s' "$arg" | tr '\\' /)"; shift; done
exec ffmpeg "$@"
