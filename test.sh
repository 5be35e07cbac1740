#!/usr/bin/env bash
# Builds everything (see build.sh) and runs the tests under Mono; ends with "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
bash build.sh
export MONO_IOMAP=all
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
output=$(mktemp)
trap 'rm -f "$output"' EXIT
status=0
mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow | tee "$output" || status=$?
sed -n 's/.*Total: \([0-9]*\), Errors: [0-9]*, Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3/p' "$output" |
    while read -r total failed skipped; do echo "Tests: $((total - failed - skipped)) passed, $failed failed, $skipped skipped"; done
exit $status
