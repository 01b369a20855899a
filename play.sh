#!/usr/bin/env bash
# Starts Color Soccer: the server stand-in in the background, then the player reading commands
# from standard input; the server stops when the player ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/UnityPlayer/UnityPlayer.csproj -v q -nologo >&2
dotnet build stubs/RankingServer/RankingServer.csproj -v q -nologo >&2
log=$(mktemp)
dotnet stubs/RankingServer/bin/Debug/net10.0/RankingServer.dll >"$log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; rm -f "$log"' EXIT
for _ in $(seq 100); do grep -q listening "$log" && break; sleep 0.1; done
cat "$log" >&2
dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll
