#!/usr/bin/env bash
# Starts the game: builds, starts the server stand-in on the loopback port that the settings
# asset names, runs the start program on this terminal and stops the server when it ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build player/Player.csproj -v quiet -nologo >/dev/null
dotnet build stubs/Server/Server.csproj -v quiet -nologo >/dev/null
config=src/Resources/Config/CreditHttpConfig.json
port=$(grep -o '"m_BaseUrl": *"http://127.0.0.1:[0-9]*' "$config" | grep -o '[0-9]*$')
key=$(grep -o '"m_SignKey": *"[^"]*' "$config" | sed 's/.*"//')
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --port "$port" --sign-key "$key" --state .run/server-state.json >&2 &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null || true' EXIT
for _ in $(seq 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.1
done
dotnet player/bin/Debug/net10.0/Player.dll
