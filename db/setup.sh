#!/usr/bin/env bash
# Starts the machine's PostgreSQL cluster (installing Debian's postgresql where it is missing), creates
# the role backend and the database datacenter afresh and loads db/schema.sql. The password is the
# clear text of the ciphertext that src/Config/connection.config holds.
set -e
cd "$(dirname "$0")"
if ! command -v pg_ctlcluster >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main
if ! pg_lsclusters -h | grep -q "^$version main .* online"; then
    # A cluster that is down holds no socket: a lock file left from an earlier run would stop the start.
    rm -f /var/run/postgresql/.s.PGSQL.5432 /var/run/postgresql/.s.PGSQL.5432.lock
    pg_ctlcluster "$version" main start
fi
as_postgres() { runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 "$@"; }
as_postgres -c "DROP DATABASE IF EXISTS datacenter WITH (FORCE)"
as_postgres -c "DROP ROLE IF EXISTS backend"
as_postgres -c "CREATE ROLE backend LOGIN PASSWORD 'Backend#2026'"
as_postgres -c "CREATE DATABASE datacenter OWNER backend"
PGPASSWORD='Backend#2026' psql -q -v ON_ERROR_STOP=1 -h localhost -U backend -d datacenter -f schema.sql
