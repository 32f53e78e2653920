#!/bin/bash
# Builds the solution and runs every test under Xvfb, with the stand-in cable up (stubs/cable.sh)
# and its shim preloaded into the test runner.
cd "$(dirname "$0")/../.."
xbuild T_Boot.sln || exit 1
. stubs/cable.sh
xvfb-run -a env LD_PRELOAD="$stubs/ptyshim.so" nunit-console -noresult src/T_Boot_10.Tests/bin/Debug/T_Boot_10.Tests.dll
result=$?
kill $cable
exit $result
