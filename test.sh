#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono (in a virtual display, as WinForms needs one).
set -uo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v xauth >/dev/null || need+=(xauth)
if (( ${#need[@]} )); then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || exit 1
fi
dotnet build ZenviNia.sln -c Release -nologo -v q -clp:NoSummary || exit 1
pkgs=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$pkgs/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
rm -f test-results.xml
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/ZenviNia.Tests/bin/Release/net48/ZenviNia.Tests.dll -xml test-results.xml -noshadow
rc=$?
[[ -f test-results.xml ]] || { echo "0 passed, 0 failed"; exit 1; }
total=$(grep -o '<assembly [^>]*' test-results.xml | grep -o ' total="[0-9]*"' | grep -o '[0-9]*')
passed=$(grep -o '<assembly [^>]*' test-results.xml | grep -o ' passed="[0-9]*"' | grep -o '[0-9]*')
failed=$(grep -o '<assembly [^>]*' test-results.xml | grep -o ' failed="[0-9]*"' | grep -o '[0-9]*')
echo "${passed:-0} passed, ${failed:-0} failed"
(( ${total:-0} > 0 )) || exit 1
exit $rc
