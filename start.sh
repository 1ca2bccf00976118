#!/bin/bash
# Builds the device stand-in and the program, then starts it under Mono (in Xvfb only where there is no display).
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/libtusb0224adm.so stubs/tusb0224adm.c -lpthread -lm
dotnet build src/LabdaqLogger.csproj -nologo -v q
export LD_PRELOAD="$PWD/stubs/libtusb0224adm.so" MONO_IOMAP=all
cd src/bin/Debug/net48
if [ -n "$DISPLAY" ]; then exec mono LabdaqLogger.exe; else exec xvfb-run -a mono LabdaqLogger.exe; fi
