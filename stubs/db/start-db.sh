#!/bin/bash
# Stands in for the project's Oracle server: starts MariaDB in Oracle mode (sql_mode=ORACLE,
# lower_case_table_names=1) on 127.0.0.1:3307 unless it already runs, makes the database and user
# the app configs name (Data Source=127.0.0.1;Port=3307;Database=netanalysis;User Id=netanalysis;
# Password=netanalysis) and loads db/*.sql in sorted filename order (each file may be loaded again).
# Needs root and `apt-get install -y mariadb-server`. NETANALYSIS_DB_DIR moves the data directory.
set -e
ROOT="$(cd "$(dirname "$0")/../.." && pwd)"
DIR="${NETANALYSIS_DB_DIR:-/var/lib/netanalysis-db}"
SOCK="$DIR/mysqld.sock"
PORT=3307
mkdir -p "$DIR"
chown mysql:mysql "$DIR"
exec 9>"$DIR/start.lock"
flock 9

sql() { mariadb --no-defaults --socket="$SOCK" -uroot --default-character-set=utf8mb4 "$@"; }

if ! mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$DIR/data/mysql" ]; then
    mariadb-install-db --no-defaults --user=mysql --datadir="$DIR/data" --skip-test-db \
      --auth-root-authentication-method=socket --lower-case-table-names=1 >"$DIR/install.log" 2>&1
  fi
  setsid mariadbd --no-defaults --user=mysql --datadir="$DIR/data" --socket="$SOCK" \
    --port=$PORT --bind-address=127.0.0.1 --pid-file="$DIR/mariadbd.pid" --log-error="$DIR/error.log" \
    --sql-mode=ORACLE --lower-case-table-names=1 \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci </dev/null >/dev/null 2>&1 9>&- &
  for i in $(seq 60); do
    mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

sql -e "CREATE DATABASE IF NOT EXISTS netanalysis CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'netanalysis'@'%' IDENTIFIED BY 'netanalysis';
GRANT ALL ON netanalysis.* TO 'netanalysis'@'%';"
for f in $(ls "$ROOT"/db/*.sql | LC_ALL=C sort); do
  sql netanalysis <"$f"
done
echo "MariaDB (Oracle mode) ready on 127.0.0.1:$PORT, database netanalysis"
