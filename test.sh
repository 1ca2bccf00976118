#!/bin/bash
# Builds the device stand-in, the program and the tests, then runs every test under Mono.
# Usage: ./test.sh [extra xunit.console arguments, e.g. -method NAME]
set -e -o pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
gcc -shared -fPIC -O2 -o stubs/libtusb0224adm.so stubs/tusb0224adm.c -lpthread -lm
STUB="$PWD/stubs/libtusb0224adm.so"
dotnet build tests/LabdaqLogger.Tests/LabdaqLogger.Tests.csproj -nologo -v q
RUNNER="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
[ -f "$RUNNER" ] || RUNNER="$(find / -path '*xunit.runner.console/2.9.3/tools/net48/xunit.console.exe' 2>/dev/null | head -1)"
cd tests/LabdaqLogger.Tests/bin/Debug/net48
LOG=$(mktemp)
TESTHOME="$(mktemp -d)"
trap 'rm -rf "$LOG" "$TESTHOME"' EXIT
HOME="$TESTHOME" LD_PRELOAD="$STUB" xvfb-run -a mono "$RUNNER" LabdaqLogger.Tests.dll -noappdomain -parallel none "$@" | tee "$LOG"
# the plain closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$LOG" | tail -1 |
    { read t e f s; echo "$((t - e - f - s)) passed, $((e + f)) failed, $s skipped"; [ "$((e + f))" = 0 ]; }
