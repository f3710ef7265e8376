#!/usr/bin/env bash
# Builds the whole solution, runs every test assembly with the xunit console runner under Mono on an
# X display (Xvfb when none is set), and prints the totals as one last line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" bash "$0" "$@"
fi
dotnet build BriveLio.slnx -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
# The servers that AngleIDTester's tests need (DHCP/TFTP by dnsmasq, the configuration server's stand-in).
bash stubs/servers.sh start || { echo "0 passed, 1 failed"; exit 1; }
trap 'bash stubs/servers.sh stop' EXIT
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mkdir -p test-results
status=0
rm -f test-results/*.xml
for dll in bin/*.Tests/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  mono "$runner" "$dll" -xml "test-results/$name.xml" -noappdomain -parallel none || status=1
done
python3 - bin/*.Tests/*.Tests.dll <<'PY'
import os, sys, xml.etree.ElementTree as ET
passed = failed = 0
for dll in sys.argv[1:]:
    path = 'test-results/' + os.path.basename(dll)[:-4] + '.xml'
    if not os.path.exists(path):
        failed += 1  # the runner died before writing its results
        continue
    for a in ET.parse(path).getroot().iter('assembly'):
        passed += int(a.get('passed', 0))
        failed += int(a.get('failed', 0)) + int(a.get('errors', 0))
print(f"{passed} passed, {failed} failed")
PY
exit $status
