#!/usr/bin/env bash
# Starts Color Soccer: the server stand-in in the background, then the player reading commands
# from standard input; the server stops when the player ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/UnityPlayer/UnityPlayer.csproj -v q -nologo >&2
dotnet build stubs/RankingServer/RankingServer.csproj -v q -nologo >&2
dotnet stubs/RankingServer/bin/Debug/net10.0/RankingServer.dll >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet stubs/UnityPlayer/bin/Debug/net10.0/UnityPlayer.dll
