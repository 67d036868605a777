#!/usr/bin/env bash
# Builds LanveVan with the dotnet SDK and the Linux stand-in for user32/gdi32 from stubs/.
#   ./build.sh          build the program and the tests
#   ./build.sh test     build, then run every test under mono (in Xvfb when there is no display)
#   ./build.sh run      build, then start the program under mono (in Xvfb when there is no display)
set -euo pipefail
cd "$(dirname "$0")"

APP_OUT=src/bin/Release/net48
TEST_OUT=tests/bin/Release/net48
XUNIT_CONSOLE="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
XVFB_ARGS=(-a -s "-screen 0 1280x800x24 +extension Composite")

with_display() {
    if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run "${XVFB_ARGS[@]}" "$@"; fi
}

build() {
    dotnet build tests/LanveVan.Tests.csproj -c Release -nologo -v quiet
    bash stubs/build.sh "$APP_OUT"
    bash stubs/build.sh "$TEST_OUT"
}

run_tests() {
    local log
    log=$(mktemp)
    set +e
    (cd "$TEST_OUT" && with_display mono "$XUNIT_CONSOLE" LanveVan.Tests.dll -noshadow) 2>&1 | tee "$log"
    local rc=${PIPESTATUS[0]}
    set -e
    # xunit's own summary is "Total: N, Errors: N, Failed: N, Skipped: N"; print the plain line too.
    local total failed errors skipped
    total=$(grep -o 'Total: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || echo 0)
    errors=$(grep -o 'Errors: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || echo 0)
    failed=$(grep -o 'Failed: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || echo 0)
    skipped=$(grep -o 'Skipped: [0-9]*' "$log" | tail -1 | grep -o '[0-9]*' || echo 0)
    rm -f "$log"
    echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
    if [ "$rc" -ne 0 ] || [ "$total" -eq 0 ]; then return 1; fi
}

case "${1:-build}" in
    build) build ;;
    test) build; run_tests ;;
    run) build; cd "$APP_OUT"; with_display mono LanveVan.exe ;;
    *) echo "usage: $0 [build|test|run]" >&2; exit 2 ;;
esac
