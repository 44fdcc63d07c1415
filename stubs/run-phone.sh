#!/usr/bin/env bash
# Starts the web service stand-in (stubs/Api) in the background and the phone stand-in (stubs/Phone) in
# the foreground, on this machine only; the service stops when the phone does.
# Usage: stubs/run-phone.sh [--data DIR]   (API=http://127.0.0.1:PORT to use another port)
set -e
cd "$(dirname "$0")/.."
API=${API:-http://127.0.0.1:5080}
for project in stubs/Api/Api.csproj stubs/Phone/Phone.csproj; do
	out=$(dotnet build "$project" -nologo -v q 2>&1) || { echo "$out" >&2; exit 1; }
done
dotnet stubs/Api/bin/Debug/net10.0/Api.dll --urls "$API" &
SERVICE=$!
trap 'kill $SERVICE 2>/dev/null' EXIT
HOSTPORT=${API#*://}; HOSTPORT=${HOSTPORT%%/*}
for i in $(seq 1 150); do
	(exec 3<>"/dev/tcp/${HOSTPORT%:*}/${HOSTPORT##*:}") 2>/dev/null && break
	kill -0 $SERVICE 2>/dev/null || { echo "the web service did not start" >&2; exit 1; }
	sleep 0.2
done
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll --api "$API" "$@"
