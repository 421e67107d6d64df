#!/bin/bash
# Builds the whole solution and runs every test project under Mono with the xunit console runner.
set -eo pipefail
cd "$(dirname "$0")/.."
dotnet build DicomPrint.sln -nologo -v q
export MONO_IOMAP=all
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
set +e
# A tray host (trayer) shows NewScp's tray icon on the tests' display, as on a user's desktop.
xvfb-run -a -s "-screen 0 1280x1024x24" bash -c 'trayer >/dev/null 2>&1 & sleep 1; mono "$@"' - \
  "$runner" tests/*/bin/Debug/net48/*.Tests.dll -noshadow -parallel none 2>&1 | tee /tmp/xunit-out.txt
rc=${PIPESTATUS[0]}
grep -E "Total: +[0-9]+" /tmp/xunit-out.txt | sed -E 's/.*Total: +([0-9]+), Errors: +([0-9]+), Failed: +([0-9]+), Skipped: +([0-9]+).*/\1 \2 \3 \4/' |
  awk '{t+=$1; e+=$2; f+=$3; s+=$4} END {printf "%d passed, %d failed, %d skipped\n", t-e-f-s, e+f, s}' | tail -1
exit $rc
