#!/usr/bin/env bash
# Builds every project of the solution and runs all tests under Mono and Xvfb, with the stand-ins for Windows' path rules and window calls;
# timeout: a test that hangs fails the run instead of holding it; -noshadow: the test assemblies load from their folder, where Mono also finds the native libraries beside them (OpenCvSharpExtern).
set -eo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/winpath/libwinpath.so stubs/winpath/winpath.c -ldl
gcc -shared -fPIC -O2 -o stubs/user32/libuser32.so stubs/user32/user32.c -lX11
dotnet build Veltetec.sln -nologo -v q
t=tests/bin/Debug/net48
timeout 2400 xvfb-run -a env LD_PRELOAD="$PWD/stubs/winpath/libwinpath.so" LD_LIBRARY_PATH="$PWD/stubs/user32" mono $t/xunit.console.exe $t/Veltetec.Tests.dll -parallel none -noshadow | tee $t/summary.txt
# the plain closing line: N passed, N failed
grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' $t/summary.txt | tail -1 | awk -F'[:,] *' '{print $2-$4-$6-$8 " passed, " $4+$6 " failed, " $8 " skipped"}'
