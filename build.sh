#!/usr/bin/env bash
# Builds the program, its stand-ins and tests, and runs the tests (default) or the program.
#   bash build.sh        build and run the tests
#   bash build.sh run    build and start the program
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-complete)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/x86_64-linux-gnu/libgdiplus.so.0 ] || need+=(libgdiplus)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

dotnet build mm.slnx -c Release -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all

case "${1:-test}" in
run)
    exe=src/bin/Release/net48/mMestari.exe
    # The program keeps its INI file in the user's application-data folder (under Mono
    # $XDG_CONFIG_HOME, else ~/.config) and does not create that folder itself.
    mkdir -p "${XDG_CONFIG_HOME:-$HOME/.config}"
    if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
    ;;
test)
    out=tests/mm.Tests/bin/Release/net48
    # The runner sits beside the program's files, so that Application.StartupPath is the program's folder.
    cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.* "$out"/
    status=0
    rm -f "$out/results.xml"
    timeout 2400 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$out/xunit.console.exe" "$out/mm.Tests.dll" -noshadow -appdomains denied -parallel none -xml "$out/results.xml" || status=$?
    python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
t, f, e, s = (int(a.get(k, 0)) for k in ("total", "failed", "errors", "skipped"))
print(f"tests: {t - f - s} passed, {f + e} failed, {s} skipped")
PY
    exit $status
    ;;
esac
