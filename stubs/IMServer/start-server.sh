#!/bin/bash
# Starts the IM message server stand-in (IMServer.exe under Mono) in the background on the
# imserverip/imserverport of its App.config (127.0.0.1:8086) unless something listens there, and
# waits until it does. Builds it first when the exe is missing or older than its sources.
# Log: bin/Debug/net48/server.log. A line for every client (the start window shows it):
#   exec 3<>/dev/tcp/127.0.0.1/8086; echo "message" >&3; exec 3>&-
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
EXE="$HERE/bin/Debug/net48/IMServer.exe"
IP=$(sed -n 's/.*key="imserverip" value="\([^"]*\)".*/\1/p' "$HERE/App.config")
PORT=$(sed -n 's/.*key="imserverport" value="\([^"]*\)".*/\1/p' "$HERE/App.config")

listens() { { exec 3<>"/dev/tcp/$IP/$PORT"; } 2>/dev/null && exec 3<&-; }

if listens; then
  echo "IM server already listens on $IP:$PORT"
  exit 0
fi
if [ ! -f "$EXE" ] || [ -n "$(find "$HERE" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' -o -name 'App.config' \) -newer "$EXE")" ]; then
  dotnet build "$HERE/IMServer.csproj" -nologo -v q
fi
cd "$(dirname "$EXE")"
setsid mono IMServer.exe </dev/null >server.log 2>&1 &
for i in $(seq 30); do
  listens && { echo "IM server ready on $IP:$PORT"; exit 0; }
  sleep 1
done
echo "IM server did not listen on $IP:$PORT; see $(pwd)/server.log" >&2
exit 1
