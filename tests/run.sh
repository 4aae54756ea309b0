#!/bin/bash
# Builds everything and runs the tests under Mono (xvfb-run for the forms); prints "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -c Release -nologo -v q
cd tests/bin/Release/net48
export MONO_IOMAP=all
set +e
# the runner runs in the test folder with the tests' own config (binding redirects), in one
# AppDomain: no AppDomain unload at the end
XUNIT="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48"
cp "$XUNIT"/xunit.console.exe "$XUNIT"/xunit.runner.*.dll .
cp Tests.dll.config xunit.console.exe.config
rm -f results.xml
timeout 1500 xvfb-run -a -s "-screen 0 1280x1024x24" mono xunit.console.exe Tests.dll -parallel none -noshadow -appdomains denied -xml results.xml "$@"
rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as E
a = E.parse("results.xml").getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', '0'))} failed, {a.get('skipped')} skipped")
PY
exit $rc
