#!/usr/bin/env bash
# Gives the tests and the example a private MariaDB on 127.0.0.1: installs mariadb-server and
# mariadb-client when they are absent, starts the server with its own port and data directory,
# waits until it answers and creates a user with all privileges. Does nothing when it answers already.
set -euo pipefail
port=${MYSQL_PORT:-3407}
user=${MYSQL_USER:-backend}
password=${MYSQL_PASSWORD:-backend}
dir=${MARIADB_DIR:-/tmp/backend-mariadb}

if mariadb-admin --protocol=tcp -h127.0.0.1 -P"$port" -u"$user" -p"$password" ping >/dev/null 2>&1; then
    exit 0
fi
if [ ! -x /usr/sbin/mariadbd ] || ! command -v mysqldump >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server mariadb-client >/dev/null
fi
mkdir -p "$dir"
if [ ! -d "$dir/data/mysql" ]; then
    mariadb-install-db --user=root --datadir="$dir/data" --skip-test-db >"$dir/install.log" 2>&1
fi
setsid /usr/sbin/mariadbd --user=root --datadir="$dir/data" --bind-address=127.0.0.1 --port="$port" \
    --socket="$dir/mysqld.sock" --pid-file="$dir/mysqld.pid" --log-error="$dir/error.log" \
    --skip-name-resolve </dev/null >/dev/null 2>&1 &
for _ in $(seq 60); do
    mariadb-admin --socket="$dir/mysqld.sock" -uroot ping >/dev/null 2>&1 && break
    sleep 1
done
mariadb --socket="$dir/mysqld.sock" -uroot -e "CREATE USER IF NOT EXISTS '$user'@'%' IDENTIFIED BY '$password';
    GRANT ALL PRIVILEGES ON *.* TO '$user'@'%' WITH GRANT OPTION;"
