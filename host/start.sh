#!/usr/bin/env bash
# The start command: starts the leaderboard stand-in (stubs/dreamlo), points http_proxy at it,
# runs the host on standard input, and stops the server at the end.
set -e
cd "$(dirname "$0")/.."
port=${DREAMLO_PORT:-8087}
dotnet build Game.sln -v q --nologo -clp:ErrorsOnly >&2
dotnet stubs/dreamlo/bin/Debug/net10.0/dreamlo.dll "$port" </dev/null >/dev/null &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.1; done
http_proxy=http://127.0.0.1:$port dotnet host/bin/Debug/net10.0/host.dll
