#!/usr/bin/env bash
# Builds everything and runs every test, on a fresh database and a fresh HOME.
set -e
cd "$(dirname "$0")"
# Without a display, an Xvfb of its own; -noreset, as Mono's first connection closes at once and a
# server that resets then refuses the next one for a while.
[ -n "$DISPLAY" ] || exec xvfb-run -a -s "-noreset -screen 0 1280x1024x24" bash "$0"
dotnet build
bash db.sh zenvonix_test --fresh
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
export HOME=$(mktemp -d) MONO_IOMAP=all
bin=$PWD/bin
cd "$HOME"
mono "$runner" "$bin/Bibliotheques.Tests.dll" -noshadow
# The program's tests run in a process of their own: one Form1 for the whole run, started from HOME.
mono "$runner" "$bin/ZenvoNix.Tests.dll" -noshadow
