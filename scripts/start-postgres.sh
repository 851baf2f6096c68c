#!/usr/bin/env bash
# Starts the machine's PostgreSQL 15 cluster for the tests and the example; harmless when it already runs.
set -euo pipefail
if ! command -v pg_ctlcluster >/dev/null; then
  apt-get update && apt-get install -y postgresql
fi
pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
su postgres -c "psql -q -c \"ALTER ROLE postgres PASSWORD 'postgres'\""
