#!/usr/bin/env bash
# Starts ZenvoNix on the current display (build it first with `dotnet build`).
set -e
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/db.sh" zenvonix
MONO_IOMAP=all exec mono "$here/bin/ZenvoNix.exe"
