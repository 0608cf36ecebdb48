#!/bin/bash
# Starts the XML-RPC data/file server stand-in (XmlRpcServer.exe under Mono) in the background on
# the serverip/serverport of its App.config (127.0.0.1:8085) unless it already answers there, and
# waits until it answers. Builds it first when the exe is missing or older than its sources.
# Needs the database running first (stubs/db/start-db.sh). Log: bin/Debug/net48/server.log.
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
EXE="$HERE/bin/Debug/net48/XmlRpcServer.exe"
IP=$(sed -n 's/.*key="serverip" value="\([^"]*\)".*/\1/p' "$HERE/App.config")
PORT=$(sed -n 's/.*key="serverport" value="\([^"]*\)".*/\1/p' "$HERE/App.config")

# True when an XML-RPC "echo" call gets an answer (bash's /dev/tcp: no curl needed).
answers() {
  local body='<?xml version="1.0"?><methodCall><methodName>echo</methodName><params><param><value><string>ping</string></value></param></params></methodCall>'
  { exec 3<>"/dev/tcp/$IP/$PORT"; } 2>/dev/null || return 1
  printf 'POST / HTTP/1.0\r\nHost: %s\r\nContent-Type: text/xml\r\nContent-Length: %d\r\n\r\n%s' "$IP" "${#body}" "$body" >&3
  local reply
  reply=$(timeout 5 cat <&3)
  exec 3<&-
  [[ "$reply" == *"<string>ping</string>"* ]]
}

if answers; then
  echo "XML-RPC server already answers on $IP:$PORT"
  exit 0
fi
if [ ! -f "$EXE" ] || [ -n "$(find "$HERE" "$HERE/../XmlRpc" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' -o -name 'App.config' \) -newer "$EXE")" ]; then
  dotnet build "$HERE/XmlRpcServer.csproj" -nologo -v q
fi
cd "$(dirname "$EXE")"
setsid mono XmlRpcServer.exe </dev/null >server.log 2>&1 &
for i in $(seq 60); do
  answers && { echo "XML-RPC server ready on http://$IP:$PORT/ (files under /files/)"; exit 0; }
  sleep 1
done
echo "XML-RPC server did not answer on $IP:$PORT; see $(pwd)/server.log" >&2
exit 1
