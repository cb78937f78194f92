#!/bin/bash
# Builds the program and runs every test under Xvfb; ends with the line "N passed, N failed, N skipped".
cd "$(dirname "$0")/.." || exit 1
export MONO_IOMAP=all
# Build nodes left from an earlier run would keep that run's DISPLAY and XAUTHORITY for the test host.
export MSBUILDDISABLENODEREUSE=1
rm -rf /tmp/security-tests && mkdir -p /tmp/security-tests/home /tmp/security-tests/registry
out=$(mktemp)
xvfb-run -a -s "-screen 0 1024x768x24" dotnet test tests/Security.Tests 2>&1 | tee "$out"
status=${PIPESTATUS[0]}
sed -nE 's/^(Passed|Failed)! +- Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\3 passed, \2 failed, \4 skipped/p' "$out"
rm -f "$out"
exit $status
