#!/usr/bin/env bash
# Starts the game server stand-in on 127.0.0.1 and then the Player, which reads commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${GAME_SERVER_PORT:-8080}"
dotnet build Game.sln -v q -nologo >&2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$PORT" --level "${GAME_SERVER_LEVEL:-5}" > "${GAME_SERVER_LOG:-/tmp/gameserver.log}" 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for _ in $(seq 50); do (echo > /dev/tcp/127.0.0.1/"$PORT") 2>/dev/null && break; sleep 0.2; done
HTTP_PROXY="http://127.0.0.1:$PORT" dotnet stubs/Player/bin/Debug/net10.0/Player.dll
