#!/usr/bin/env bash
# Starts this machine's PostgreSQL when needed and creates the program's role and database
# (named by the first argument, zenvonix by default) on first use; --fresh recreates the database.
set -e
base=${1:-zenvonix}
if ! pg_lsclusters -h | grep -q online; then pg_ctlcluster 15 main start; fi
psql_pg() { if [ "$(id -u)" = 0 ]; then su postgres -c "psql -qtAc \"$1\""; else sudo -u postgres psql -qtAc "$1"; fi; }
[ "$(psql_pg "SELECT 1 FROM pg_roles WHERE rolname='zenvonix'")" = 1 ] || psql_pg "CREATE ROLE zenvonix LOGIN PASSWORD 'zenvonix'"
[ "$2" = --fresh ] && psql_pg "DROP DATABASE IF EXISTS $base"
[ "$(psql_pg "SELECT 1 FROM pg_database WHERE datname='$base'")" = 1 ] || psql_pg "CREATE DATABASE $base OWNER zenvonix"
