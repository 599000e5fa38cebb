#!/usr/bin/env bash
# Stand-in for an Oracle server: starts Debian's PostgreSQL 15 on loopback with orafce (Oracle's
# functions), creates the role if missing and the database afresh, loads db/schema.sql and
# oracle.sql, and prints the connection string for the ORACLEDataProvider setting. Run as root;
# each run leaves the same empty database.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dpkg -s postgresql-15-orafce >/dev/null 2>&1 || { apt-get update -qq && apt-get install -y -qq postgresql-15-orafce; } >&2
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
admin() { PGOPTIONS="-c client_min_messages=warning" runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qAt "$@"; }
[ -n "$(admin -c "select 1 from pg_roles where rolname = 'components'")" ] ||
    admin -c "create role components login password 'components'"
admin -c "drop database if exists components with (force)" -c "create database components owner components"
admin -d components -c "create extension orafce" -c "alter database components set search_path = \"\$user\", public, oracle"
connection="Host=localhost;Port=5432;Database=components;Username=components;Password=components"
for file in "$here/../../db/schema.sql" "$here/oracle.sql"; do
    PGPASSWORD=components psql -v ON_ERROR_STOP=1 -q -h localhost -U components -d components -f "$file" >&2
done
echo "$connection"
