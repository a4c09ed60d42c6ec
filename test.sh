#!/usr/bin/env bash
# Installs what is missing, builds everything and runs the tests under mono and Xvfb.
# The last line it prints is "N passed, N failed"; it exits non-zero when anything failed.
set -u
cd "$(dirname "$0")"
packages="mono-devel libmono-system-windows-forms4.0-cil libgdiplus xvfb xauth socat"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  sudo=$([ "$(id -u)" = 0 ] || echo sudo)
  $sudo apt-get update -q && DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q $missing || { echo "0 passed, 1 failed"; exit 1; }
fi
mkdir -p out
gcc -shared -fPIC -o out/modemlines.so stubs/ModemLines/modemlines.c -ldl &&
dotnet build All.slnx -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a env LD_PRELOAD="$PWD/out/modemlines.so" \
  mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none | tee out/test.log
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' out/test.log | tail -n 1)
read -r total errors failed skipped <<<"$(echo "$summary" | tr -cs '0-9' ' ')"
if [ -z "$summary" ]; then total=0 errors=1 failed=0 skipped=0; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ $((failed + errors)) -eq 0 ]
