#!/usr/bin/env bash
# PriteNor's one entry point: "bash run.sh test" builds everything, loads a fresh ERP database and
# runs all tests.
set -euo pipefail
cd "$(dirname "$0")"

# Starts MariaDB if it is not running and loads the schema and seed into a fresh database erp.
database() {
  mysqladmin -uroot status >/dev/null 2>&1 || service mariadb start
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
  *)
    echo "usage: bash run.sh test" >&2
    exit 2
    ;;
esac
