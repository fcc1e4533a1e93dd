#!/usr/bin/env bash
# Starts the launcher as a user here gets it: the run folder run/ is its HOME, with Steam, RedM and the
# backend and Discord stand-ins of stubs/. The backend prints what it is sent; see run/*.log.
set -e
. "$(dirname "$0")/env.sh"
install_missing
BIN=$ROOT/src/bin/Debug/net48
dotnet build "$ROOT/src" -v q -nologo
RUN=$ROOT/run
lay_out "$RUN"
configure "$BIN/CefGtaLauncher.exe.config"
start_standins "$RUN"
cd "$BIN"
if [ -n "$DISPLAY" ]; then
    HOME=$RUN mono CefGtaLauncher.exe
else
    HOME=$RUN xvfb-run -a -s "-screen 0 1280x800x24" mono CefGtaLauncher.exe
fi
