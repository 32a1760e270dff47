#!/usr/bin/env bash
# Runs a command with the local Parse Server up (npm parse-server 9.10.0 on PostgreSQL 15, both on
# 127.0.0.1 only, seeded with the app's bundled poems) and PARSE_SERVER_URL pointing at it, then takes
# both down again. Usage: stubs/parse-server/run.sh COMMAND [ARGS...]
set -u
here=$(cd "$(dirname "$0")" && pwd)
pg=/usr/lib/postgresql/15/bin
data=$here/data
[ -x $pg/postgres ] || { apt-get update -qq && apt-get install -y -qq postgresql-15 >/dev/null; } || exit 1
[ -d "$here/node_modules/parse-server" ] || (cd "$here" && npm ci --no-audit --no-fund --loglevel=error) || exit 1
if [ ! -f "$data/PG_VERSION" ]; then
  mkdir -p "$data" && chown postgres "$data"
  runuser -u postgres -- test -w "$data" || { data=/tmp/poetrystandard-pg; mkdir -p $data; chown postgres $data; }
  [ -f "$data/PG_VERSION" ] || runuser -u postgres -- $pg/initdb -D "$data" -U postgres --auth=trust >/dev/null || exit 1
fi
runuser -u postgres -- $pg/pg_ctl -D "$data" -l "$data/postgres.log" -o "-h 127.0.0.1 -p 54329 -k /tmp" -w start >/dev/null || exit 1
runuser -u postgres -- $pg/createdb -h 127.0.0.1 -p 54329 parse 2>/dev/null
PARSE_SERVER_LOGS_FOLDER="$data/logs" "$here/node_modules/.bin/parse-server" --appId YOUR_BACK4APP_APPLICATION_ID --dotNetKey YOUR_BACK4APP_DOTNET_KEY \
  --masterKey local-master-key --databaseURI postgres://postgres@127.0.0.1:54329/parse --host 127.0.0.1 --port 1337 \
  --allowClientClassCreation true --allowCustomObjectId true > "$data/parse-server.log" 2>&1 &
server=$!
trap 'kill $server; wait $server 2>/dev/null; runuser -u postgres -- $pg/pg_ctl -D "$data" -m fast stop >/dev/null' EXIT
export PARSE_SERVER_URL=http://127.0.0.1:1337/parse
node "$here/seed.js" || exit 1
"$@"
