#!/usr/bin/env bash
# Prepares the site's database: installs Debian's MariaDB when it is missing, starts it, creates
# the database and the site's user, and loads schema.sql. Running it again does no harm.
set -euo pipefail
cd "$(dirname "$0")"
BANCO=${CALRAZO_BANCO:-calrazo}
USUARIO=${CALRAZO_USUARIO:-calrazo}
SENHA=${CALRAZO_SENHA:-calrazo}

if ! command -v mariadbd >/dev/null 2>&1 && ! command -v mysqld >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mysqld_safe --bind-address=127.0.0.1 >/dev/null 2>&1 &)
    for _ in $(seq 1 60); do
        mariadb-admin ping --silent >/dev/null 2>&1 && break
        sleep 1
    done
fi
mariadb-admin ping --silent

mariadb <<SQL
CREATE DATABASE IF NOT EXISTS \`$BANCO\` CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
CREATE USER IF NOT EXISTS '$USUARIO'@'localhost' IDENTIFIED BY '$SENHA';
CREATE USER IF NOT EXISTS '$USUARIO'@'127.0.0.1' IDENTIFIED BY '$SENHA';
GRANT ALL PRIVILEGES ON \`$BANCO\`.* TO '$USUARIO'@'localhost';
GRANT ALL PRIVILEGES ON \`$BANCO\`.* TO '$USUARIO'@'127.0.0.1';
SQL
mariadb "$BANCO" < schema.sql
echo "MariaDB pronto: banco $BANCO, usuário $USUARIO"
