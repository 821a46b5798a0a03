#!/usr/bin/env bash
# Builds the solution and runs every test assembly under Mono (inside xvfb-run for the windows).
# The main program's tests (MapSend.Tests) open its main window again and again, which one process
# doesn't stand (static state of the program, Mono's message loop): each of their classes runs in
# a process of its own, with a user folder (HOME) of its own and a time limit.
# Last line: "N passed, N failed" (all runs summed); exit code non-zero on a build error or a failed test.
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
# No X input method: Mono's X11 driver then filters no events through it (libX11's XFilterEvent
# crashed when the splash screen's thread and the window's thread read events together).
export MONO_WINFORMS_XIM_STYLE=disabled
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
passed=0
failed=0
status=0

# Runs the runner with the arguments given; adds its totals to passed/failed.
run() {
    local log="$work/log" total tests errors fails skipped
    if [ -n "${DISPLAY:-}" ]; then
        timeout -k 10 "${TEST_TIMEOUT:-600}" mono "$runner" "$@" -nologo -parallel none -noshadow 2>&1 | tee "$log"
    else
        timeout -k 10 "${TEST_TIMEOUT:-600}" xvfb-run -a mono "$runner" "$@" -nologo -parallel none -noshadow 2>&1 | tee "$log"
    fi
    total=$(grep -E "^\s*(GRAND TOTAL|Total):" "$log" | tail -n 1)
    [ -z "$total" ] && total=$(grep -E "Total: [0-9]+" "$log" | tail -n 1)
    if [ -z "$total" ]; then
        echo "(test runner did not finish: $*)"
        failed=$((failed + 1))
        status=1
        return 1
    fi
    read -r tests errors fails skipped <<<"$(echo "$total" | grep -oE "[0-9]+" | head -n 4 | tr '\n' ' ')"
    fails=$(( ${fails:-0} + ${errors:-0} ))
    passed=$((passed + tests - fails - ${skipped:-0}))
    failed=$((failed + fails))
}

others=""
for assembly in $assemblies; do
    if [ "$(basename "$assembly")" != MapSend.Tests.dll ]; then
        others="$others $assembly"
        continue
    fi
    classes=$(sed -n -E 's/^\s*public class ([A-Za-z0-9_]+Tests)\b.*/\1/p' tests/MapSend.Tests/*.cs | sort)
    for class in $classes; do
        # A class that fails runs once more, in a new HOME: Mono's WebBrowser, with no browser
        # engine here, throws now and then when a dialog disables the window that holds it.
        for try in 1 2; do
            before_passed=$passed before_failed=$failed before_status=$status
            rm -rf "$work/$class" && mkdir -p "$work/$class"
            HOME="$work/$class" TEST_TIMEOUT=180 run "$assembly" -class "MapSend.Tests.$class"
            if [ "$failed" -eq "$before_failed" ] || [ "$try" -eq 2 ]; then
                break
            fi
            passed=$before_passed failed=$before_failed status=$before_status
            echo "(MapSend.Tests.$class failed: run once more)"
        done
    done
done
[ -n "$others" ] && run $others

echo "$passed passed, $failed failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ]
