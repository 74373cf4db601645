#!/usr/bin/env bash
# Starts the web service: the SQL Server stand-in (stubs/SqlServer) on a fresh database made from
# src/Database/BridaRel.sql and the .sql files given here, and Apache with mod_mono serving src/WebService.
# Usage: ./start.sh [DATA.sql ...]     Stop both: ./start.sh stop
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
run=${BRIDAREL_RUN:-/tmp/bridarel}
port=${BRIDAREL_PORT:-8080}
sql_port=14333   # as Web.config's MyConstring says

if [ "${1:-}" = stop ]; then
  [ -f "$run/apache2.pid" ] && apache2 -f "$run/apache2.conf" -k stop || true
  [ -f "$run/sqlserver.pid" ] && kill "$(cat "$run/sqlserver.pid")" 2>/dev/null || true
  rm -f "$run/sqlserver.pid"
  exit 0
fi

server=$(ls "$root"/stubs/SqlServer/bin/*/net10.0/SqlServer.dll 2>/dev/null | head -1 || true)
if [ -z "$server" ] || [ ! -f "$root/src/WebService/bin/BridaRel.dll" ]; then
  dotnet build "$root/BridaRel.slnx" >/dev/null
  server=$(ls "$root"/stubs/SqlServer/bin/*/net10.0/SqlServer.dll | head -1)
fi

data=()
for f in "$@"; do data+=("$(cd "$(dirname "$f")" && pwd)/$(basename "$f")"); done
mkdir -p "$run"
chmod 777 "$run"
rm -f "$run"/bridarel.db*
dotnet "$server" "$sql_port" "$run/bridarel.db" "$root/src/Database/BridaRel.sql" "${data[@]}" >"$run/sqlserver.log" 2>&1 &
echo $! >"$run/sqlserver.pid"
for _ in $(seq 100); do grep -q listening "$run/sqlserver.log" && break; kill -0 "$(cat "$run/sqlserver.pid")" 2>/dev/null || { cat "$run/sqlserver.log"; exit 1; }; sleep 0.2; done

# mod-mono-server runs as Apache's user: it serves a copy of the site that it can read
rm -rf "$run/site"
mkdir -p "$run/site/bin"
cp "$root/src/WebService/Service1.asmx" "$root/src/WebService/Web.config" "$run/site/"
cp "$root/src/WebService/bin/BridaRel.dll" "$run/site/bin/"
chmod -R a+rX "$run/site"
sed -e "s|@SITE@|$run/site|g" -e "s|@RUN@|$run|g" -e "s|@PORT@|$port|g" "$root/src/WebService/apache2.conf" >"$run/apache2.conf"
apache2 -f "$run/apache2.conf" -k start
for _ in $(seq 150); do curl -sf "http://127.0.0.1:$port/Service1.asmx" >/dev/null && break; sleep 0.2; done
echo "BridaRel web service: http://127.0.0.1:$port/Service1.asmx   (stop: $0 stop)"
