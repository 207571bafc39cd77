#!/usr/bin/env bash
# Builds the solution and runs every test assembly with xunit's console runner under mono.
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build HondanaSan.slnx -nologo -v q -clp:ErrorsOnly || exit 1
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48"
log=$(mktemp)
rc=0
for dir in tests/*/bin/Debug/net48; do
    # The runner sits beside the tests, so that Application.StartupPath (where the program keeps its data) is their folder.
    cp "$runner"/xunit.* "$dir"/
    (cd "$dir" && timeout 1200 mono xunit.console.exe *.Tests.dll -parallel none -noshadow) 2>&1 | tee -a "$log"
    [ "${PIPESTATUS[0]}" -eq 0 ] || rc=1
done
total=$(grep -o 'Total: [0-9]*' "$log" | awk '{s+=$2} END {print s+0}')
bad=$(grep -oE '(Errors|Failed): [0-9]*' "$log" | awk '{s+=$2} END {print s+0}')
echo "$((total - bad)) passed, $bad failed"
[ "$rc" -eq 0 ] && [ "$bad" -eq 0 ] && [ "$total" -gt 0 ]
