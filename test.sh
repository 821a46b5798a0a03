#!/usr/bin/env bash
# Builds the solution and runs every test assembly under Mono (inside xvfb-run for the windows).
# Last line: "N passed, N failed"; exit code non-zero on a build error or a failed test.
set -u
cd "$(dirname "$0")"
if ! dotnet build Solution.sln -nologo -v q -clp:ErrorsOnly; then
    echo "0 passed, 1 failed (build error)"
    exit 1
fi
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
assemblies=$(dotnet sln Solution.sln list | tr '\\' '/' | grep '^tests/.*\.csproj$' | sed -E 's#^(tests/[^/]+)/([^/]+)\.csproj$#\1/bin/Debug/net48/\2.dll#')
if [ -z "$assemblies" ]; then
    echo "0 passed, 0 failed"
    exit 0
fi
export MONO_IOMAP=all
log=$(mktemp)
if [ -n "${DISPLAY:-}" ]; then
    mono "$runner" $assemblies -nologo -parallel none -noshadow 2>&1 | tee "$log"
else
    xvfb-run -a mono "$runner" $assemblies -nologo -parallel none -noshadow 2>&1 | tee "$log"
fi
status=${PIPESTATUS[0]}
total=$(grep -E "^\s*(GRAND TOTAL|Total):" "$log" | tail -n 1)
[ -z "$total" ] && total=$(grep -E "Total: [0-9]+" "$log" | tail -n 1)
read -r tests errors failed skipped <<<"$(echo "$total" | grep -oE "[0-9]+" | head -n 4 | tr '\n' ' ')"
rm -f "$log"
if [ -z "${tests:-}" ]; then
    echo "0 passed, 1 failed (test runner did not finish)"
    exit 1
fi
failed=$(( ${failed:-0} + ${errors:-0} ))
passed=$(( tests - failed - ${skipped:-0} ))
echo "$passed passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ]
