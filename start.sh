#!/usr/bin/env bash
# Starts the game: the game server stand-in on 127.0.0.1 (unless one already listens on $PORT), then the host,
# which reads commands from standard input. Arguments go to the server stand-in (--update-versions, --apk-url,
# --video-limit, --refuse). A new server stand-in knows no accounts, so with it the default data folder
# (./data) starts afresh, as a new install.
set -e
cd "$(dirname "$0")"
dotnet build stubs/GameServer -nologo -v q
dotnet build example -nologo -v q
PORT=${PORT:-5080}
if ! (exec 3<>/dev/tcp/127.0.0.1/"$PORT") 2>/dev/null; then
  [ -n "$UNITY_DATA_PATH" ] || rm -rf data
  dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$PORT" "$@" &
  trap 'kill $!' EXIT
  sleep 1
fi
UNITY_URL_MAP=${UNITY_URL_MAP:-https://gameapi.example/=http://127.0.0.1:$PORT/} dotnet example/bin/Debug/net10.0/Host.dll
