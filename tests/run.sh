#!/usr/bin/env bash
# Builds the program and the AOL service stand-in, then starts APOConfigNNN.exe as the README does, in a new work directory a case.
cd "$(dirname "$0")/.." && R=$PWD
dotnet build -v q src && dotnet build -v q stubs/AOLService || exit 1
passed=0 failed=0
check() { if "${@:2}"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }
poll() { for i in $(seq 60); do "$@" && return; sleep 0.25; done; false; }
workdir() { cd "$(mktemp -d)" && { [ -z "$1" ] || sqlite3 RunInfo.db < "$R/AOLUtils/RunInfo.sql"; }; }
listening() { (: > /dev/tcp/localhost/5001) 2> /dev/null; }
config() { kill -- -$P 2> /dev/null; setsid xvfb-run -a mono "$R/src/bin/Debug/net48/APOConfigNNN.exe" "$1" & P=$!; }
running() { kill -0 $P 2> /dev/null; }
ended() { ! running; }
logged() { poll ended && grep -qF "$1" APOConfigNNN.exe.log; }
attached() { grep -q "7 Demo" service.out && [ "$(sqlite3 RunInfo.db 'SELECT Attached FROM RunInfo')" = 1 ]; }
started() { poll attached && sleep 4 && running; }

workdir; config "a|b|c"
check "argument check" logged "There must be exactly 6 arguments (a|b|c)."
workdir db; config "pw|owner|/tmp/p|Demo|0|7"
check "no AOL service" logged "Connection refused"
workdir db; mono "$R/stubs/AOLService/bin/Debug/net48/AOLService.exe" > service.out & S=$!
poll listening; config "pw|owner|/tmp/p|Demo|0|7"
check "start" started
sqlite3 RunInfo.db "UPDATE RunInfo SET Attached = 0"
check "config cycle" poll ended
workdir; config "pw|owner|/tmp/p|Demo|0|7"
check "no RunInfo table" logged "no such table: RunInfo"
kill -- -$P $S 2> /dev/null
echo "$passed passed, $failed failed"
[ $failed = 0 ]
