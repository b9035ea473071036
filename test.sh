#!/usr/bin/env bash
# Installs, builds, recreates database MES from db/, starts the site, runs the tests, stops what it started.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/start.sh"
trap stop_started EXIT
install_missing
build
start_db
load_db recreate
start_site
set +e
MES_PORT="$MES_PORT" dotnet test "$ROOT/tests/MESWebSite.Tests" -nologo | tee "$RUN/test.log"
status=${PIPESTATUS[0]}
set -e
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+).*/\2 passed, \1 failed/p' "$RUN/test.log" | tail -1
exit "$status"
