#!/usr/bin/env bash
# Builds src/ and tests/ and runs the tests under Mono and Xvfb against the stand-ins of stubs/,
# in a fresh run folder (tests/run) used as HOME. Fails when a test fails.
set -e
. "$(dirname "$0")/env.sh"
install_missing
dotnet build "$ROOT/tests" -v q -nologo
BIN=$ROOT/tests/bin/Debug/net48
cp "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* "$BIN/"
cp "$ROOT/src/server.json" "$BIN/server.json"
cp "$BIN/CefGtaLauncher.exe.config" "$BIN/xunit.console.exe.config"
configure "$BIN/xunit.console.exe.config"
RUN=$ROOT/tests/run
rm -rf "$RUN" "$BIN/Logs" "$BIN/Downloads"
lay_out "$RUN"
start_standins "$RUN"
cd "$BIN"
xunit() {
    HOME=$RUN xvfb-run -a -s "-screen 0 1280x800x24" mono xunit.console.exe CefGtaLauncher.Tests.dll -noappdomain -parallel none "$@" \
        >> "$RUN/xunit.log" 2>&1 || failed=1
}
# KeyTests end the application: they run in a process of their own.
failed=0
xunit -noclass CefGtaLauncher.Tests.KeyTests
xunit -class CefGtaLauncher.Tests.KeyTests
cat "$RUN/xunit.log"
awk '/ Total: / { total += $3; failed += $5 + $7 } END { print total - failed " passed, " failed " failed" }' "$RUN/xunit.log"
exit $failed
