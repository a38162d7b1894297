#!/usr/bin/env bash
# Installs what is missing (Mono, the PostgreSQL 15 server), starts PostgreSQL and makes the login
# role "polls" (password "polls"). Usage: setup.sh [--fresh] DATABASE
# --fresh makes the database anew; without it the database is made only when it is absent.
set -euo pipefail
fresh=0
if [ "${1:-}" = --fresh ]; then fresh=1; shift; fi
db=$1

need=()
command -v mono >/dev/null || need+=(mono-devel)
[ -x /usr/lib/postgresql/15/bin/postgres ] || need+=(postgresql-15)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
pg_lsclusters -h | grep -q '^15 \+main' || pg_createcluster 15 main >/dev/null
pg_lsclusters -h | grep -q '^15 \+main \+[0-9]\+ \+online' || pg_ctlcluster 15 main start

as_postgres() { runuser -u postgres -- "$@"; }
as_postgres psql -qX -v ON_ERROR_STOP=1 -c \
    "DO \$\$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'polls') THEN CREATE ROLE polls LOGIN PASSWORD 'polls'; END IF; END \$\$"
if [ $fresh = 1 ]; then
    as_postgres dropdb --if-exists "$db"
fi
if ! echo "SELECT 1 FROM pg_database WHERE datname = :'db'" | as_postgres psql -qXtA -v db="$db" | grep -q 1; then
    as_postgres createdb -O polls "$db"
fi
