#!/usr/bin/env bash
# Builds VelbeVio and runs its tests: starts MariaDB on 127.0.0.1, makes a fresh test database, then dotnet test.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
if ! mariadb -e "select 1" >/dev/null 2>&1; then
  service mariadb start || service mysql start
fi
mariadb <<'SQL'
DROP DATABASE IF EXISTS velbevio_test;
CREATE DATABASE velbevio_test CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'velbevio'@'127.0.0.1' IDENTIFIED BY 'velbevio';
CREATE USER IF NOT EXISTS 'velbevio'@'localhost' IDENTIFIED BY 'velbevio';
GRANT ALL ON velbevio_test.* TO 'velbevio'@'127.0.0.1';
GRANT ALL ON velbevio_test.* TO 'velbevio'@'localhost';
SQL
mariadb velbevio_test < 007_VelbeVioAdmin/db/schema.sql
mariadb velbevio_test < 007_VelbeVioAdmin/db/data.sql
dotnet test VelbeVio.sln "$@"
