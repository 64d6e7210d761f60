#!/usr/bin/env bash
# Installs PostgreSQL and the TimescaleDB stand-in, then starts a throwaway cluster on
# 127.0.0.1:55432 (trust auth) unless something already answers there. Safe to run twice.
set -euo pipefail

PORT=55432
ROOT="$(cd "$(dirname "$0")/.." && pwd)"

if ! dpkg -s postgresql postgresql-contrib >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql postgresql-contrib
fi

BIN="$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)"
install -m 644 "$ROOT"/stubs/timescaledb/timescaledb* "$("$BIN/pg_config" --sharedir)/extension/"

if "$BIN/pg_isready" -q -h 127.0.0.1 -p "$PORT"; then
    exit 0
fi

DATA="$(mktemp -d /tmp/pgsqlrepositories-pg.XXXXXX)"
chown postgres "$DATA"
runuser -u postgres -- "$BIN/initdb" -D "$DATA" -U postgres --auth=trust >/dev/null
runuser -u postgres -- "$BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -w \
    -o "-h 127.0.0.1 -p $PORT -k $DATA" start >/dev/null
echo "PostgreSQL listening on 127.0.0.1:$PORT (data in $DATA)"
