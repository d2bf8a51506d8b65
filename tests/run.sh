#!/usr/bin/env bash
# Builds Program.sln and runs every test assembly under Mono with xunit's console runner.
# The stand-ins the tests talk to must be running (see README, or .ci/run which starts them).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build Program.sln -nologo -v:q -clp:"ErrorsOnly;Summary"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The desktop tests (007, 008) open forms: the runner gets an X display where xvfb-run is there.
xvfb=""
command -v xvfb-run >/dev/null && xvfb="xvfb-run -a"
$xvfb mono "$runner" $(ls tests/*/bin/Debug/*.Tests.dll) -noshadow -parallel none
