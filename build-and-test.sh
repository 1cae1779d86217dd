#!/usr/bin/env bash
# Builds every project of the solution and runs all tests under Mono and Xvfb, with the stand-ins for Windows' path rules and window calls;
# timeout: a test that hangs fails the run instead of holding it; -noshadow: the test assemblies load from their folder, where Mono also finds the native libraries beside them (OpenCvSharpExtern).
set -eo pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/winpath/libwinpath.so stubs/winpath/winpath.c -ldl
gcc -shared -fPIC -O2 -o stubs/user32/libuser32.so stubs/user32/user32.c -lX11
dotnet build Veltetec.sln -nologo -v q
t=tests/bin/Debug/net48
: > $t/summary.txt
timeout -s KILL 2400 xvfb-run -a env LD_PRELOAD="$PWD/stubs/winpath/libwinpath.so" LD_LIBRARY_PATH="$PWD/stubs/user32" mono $t/xunit.console.exe $t/Veltetec.Tests.dll -parallel none -noshadow > $t/summary.txt 2>&1 &
run=$!
tail -n +1 -f --pid=$run $t/summary.txt &
# once xunit has printed its totals the tests are over; Mono at times aborts in libgdiplus' font cleanup as it exits and then hangs in its crash reporter,
# so the run gets 60 s to end and is then killed (timeout leads its own process group: xvfb-run, Xvfb and mono)
until grep -q 'Total: [0-9]*,' $t/summary.txt || ! kill -0 $run 2>/dev/null; do sleep 2; done
for i in $(seq 30); do kill -0 $run 2>/dev/null || break; sleep 2; done
kill -KILL -- -$run 2>/dev/null || true
wait || true
# the plain closing line: N passed, N failed; the run fails when a test failed or xunit printed no totals
line=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' $t/summary.txt | tail -1)
[ -n "$line" ] || { echo "no test totals"; exit 1; }
echo "$line" | awk -F'[:,] *' '{print $2-$4-$6-$8 " passed, " $4+$6 " failed, " $8 " skipped"; exit ($4+$6 > 0)}'
