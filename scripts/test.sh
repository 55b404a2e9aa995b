#!/usr/bin/env bash
# Builds every project and runs all tests under Mono (Brazilian culture, backslash paths, a
# virtual display for the forms).
set -euo pipefail
cd "$(dirname "$0")/.."
export LANG=pt_BR.UTF-8 MONO_IOMAP=all
xvfb-run -a dotnet test TrayIntegracao.sln --logger "console;verbosity=normal" --blame-hang-timeout 10m --blame-hang-dump-type none "$@"
