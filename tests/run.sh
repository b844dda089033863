#!/usr/bin/env bash
# Restores and builds the whole solution, then runs the tests under Mono.
# Exits non-zero on a failure and ends with a plain "N passed, N failed" line.
set -o pipefail
cd "$(dirname "$0")/.." || exit 1
dotnet build BackEnd.sln -c Release -nologo -v quiet || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
# In the runner's own domain: unloading a test domain under Mono aborts threads that tests leave
# running (ProfileUploader's) and was seen to hang; without it the run waits for them and exits.
mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -appdomains denied 2>&1 | tee "$log"
status=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -n 1)
rm -f "$log"
read -r total errors failed skipped <<< "$(echo "$summary" | grep -o '[0-9]\+' | tr '\n' ' ')"
echo "$(( ${total:-0} - ${errors:-0} - ${failed:-0} - ${skipped:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
[ -n "$summary" ] && exit "$status" || exit 1
