#!/usr/bin/env bash
# Installs what the game needs (Debian packages, then NuGet packages on restore), builds the game
# and its tests, and runs the tests under Mono with xunit's console runner.
set -euo pipefail
cd "$(dirname "$0")/.."
PKGS="mono-devel libmono-system-windows-forms4.0-cil libgdiplus xvfb fonts-ipafont-gothic"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PKGS
fi
dotnet build tests/Game.Tests.csproj -nologo -v q -clp:ErrorsOnly
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
OUT=$(mktemp)
status=0
mono --debug "$RUNNER" tests/bin/Debug/net48/Game.Tests.dll -noshadow | tee "$OUT" || status=$?
# The plain closing line: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$OUT" |
  awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed" }'
rm -f "$OUT"
exit $status
