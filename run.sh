#!/usr/bin/env bash
# PriteNor's one entry point: "bash run.sh test" builds everything, loads a fresh ERP database and
# runs all tests; "bash run.sh serve" builds and serves the ERP on 127.0.0.1:8080; "bash run.sh stop"
# stops it.
set -euo pipefail
cd "$(dirname "$0")"

web=006_PriteNorErpMvc/src

# Starts MariaDB if it is not running and loads the schema and seed into a fresh database erp (with
# "keep", only when there is no database erp yet).
database() {
  mysqladmin -uroot status >/dev/null 2>&1 || service mariadb start
  if [ "${1:-}" = keep ] && mysql -uroot -e "USE erp" 2>/dev/null; then return; fi
  mysql -uroot <<'SQL'
DROP DATABASE IF EXISTS erp;
CREATE DATABASE erp CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'erp'@'localhost' IDENTIFIED BY 'erp';
CREATE USER IF NOT EXISTS 'erp'@'127.0.0.1' IDENTIFIED BY 'erp';
GRANT ALL PRIVILEGES ON `erp%`.* TO 'erp'@'localhost';
GRANT ALL PRIVILEGES ON `erp%`.* TO 'erp'@'127.0.0.1';
SQL
  mysql -uroot erp < 005_PriteNorErp/src/Sql/Erp.sql
}

case "${1:-}" in
  test)
    database
    dotnet test PriteNor.sln
    ;;
  serve)
    bash "$0" stop
    database keep
    dotnet build "$web"
    mkdir -p /tmp/pritenor-aspnet
    TMPDIR=/tmp/pritenor-aspnet nohup fastcgi-mono-server4 --applications=/:"$PWD/$web" --socket=tcp:127.0.0.1:9000 \
      >/tmp/pritenor-fastcgi.log 2>&1 &
    echo $! >/tmp/pritenor-fastcgi.pid
    nginx -p "$PWD/$web/" -c nginx.conf
    echo "PriteNor ERP: http://127.0.0.1:8080/Home/Login (admin / admin)"
    ;;
  stop)
    if [ -f /tmp/pritenor-nginx.pid ]; then nginx -p "$PWD/$web/" -c nginx.conf -s stop || true; fi
    if [ -f /tmp/pritenor-fastcgi.pid ]; then kill "$(cat /tmp/pritenor-fastcgi.pid)" 2>/dev/null || true; rm -f /tmp/pritenor-fastcgi.pid; fi
    ;;
  *)
    echo "usage: bash run.sh test|serve|stop" >&2
    exit 2
    ;;
esac
