#!/usr/bin/env bash
# ./run.sh build | db | test | start
#   build  builds the program and its tests
#   db     starts MariaDB on loopback (port 3406) in .run/db and loads database/ when the database is new
#   test   build + db, then the tests under Xvfb; prints "N passed, N failed"
#   start  build + db, then the program in the run folder .run/app
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
PORT=3406
DBRUN=${TMS_DB_RUN:-$RUN}   # helpers in other work trees may share one server
SOCK=$DBRUN/mysqld.sock
export LANG=en_IN.UTF-8 LC_ALL=en_IN.UTF-8 MONO_IOMAP=all

locale_ok() { locale -a 2>/dev/null | grep -qi '^en_IN.utf-\?8$'; }

build() {
  if ! locale_ok && [ -w /etc/locale.gen ]; then
    sed -i 's/^# *en_IN UTF-8/en_IN UTF-8/' /etc/locale.gen; grep -q '^en_IN UTF-8' /etc/locale.gen || echo 'en_IN UTF-8' >> /etc/locale.gen
    locale-gen >/dev/null
  fi
  dotnet build -c Release TRANSPORTMANAGEMENTSOFTWARE.csproj -nologo -v q
  if [ -d tests ]; then dotnet build -c Release tests/TESTS.csproj -nologo -v q; fi
}

sql() { mariadb --socket="$SOCK" -uroot "$@"; }

db() {
  mkdir -p "$DBRUN"
  if ! [ -S "$SOCK" ] || ! sql -e 'select 1' >/dev/null 2>&1; then
    if ! [ -d "$DBRUN/db/mysql" ]; then
      mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$DBRUN/db" --auth-root-authentication-method=socket >/dev/null
    fi
    mariadbd --no-defaults --user="$(id -un)" --datadir="$DBRUN/db" --socket="$SOCK" --port=$PORT \
      --bind-address=127.0.0.1 --sql-mode=MSSQL --lower-case-table-names=1 --character-set-server=utf8mb4 \
      --log-bin-trust-function-creators=1 --pid-file="$DBRUN/mysqld.pid" >"$DBRUN/mysqld.log" 2>&1 &
    for i in $(seq 60); do sql -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
  fi
  sql -e "CREATE USER IF NOT EXISTS 'tms'@'127.0.0.1' IDENTIFIED BY 'tms'; GRANT ALL ON *.* TO 'tms'@'127.0.0.1' WITH GRANT OPTION;"
  if ! sql -e 'use tms' 2>/dev/null; then load tms; fi
}

# load NAME: a fresh database NAME from database/schema.sql and database/seed.sql
load() {
  sql -e "DROP DATABASE IF EXISTS \`$1\`; CREATE DATABASE \`$1\`;"
  sql "$1" < database/schema.sql
  sql "$1" < database/seed.sql
}

# the run folder of DESIGN.md: TMSSOFTWAREREPORTS as C:/TMSSOFTWAREREPORTS, and the images under their literal Windows names
runfolder() {
  local dir=$1
  mkdir -p "$dir/C:"
  rm -rf "$dir/C:/TMSSOFTWAREREPORTS"
  cp -r TMSSOFTWAREREPORTS "$dir/C:/TMSSOFTWAREREPORTS"
  for f in TMSSOFTWAREREPORTS/*; do [ -f "$f" ] && cp "$f" "$dir/C:\\TMSSOFTWAREREPORTS\\$(basename "$f")"; done
}

case "${1:-}" in
  build) build ;;
  db) db ;;
  test)
    build; db; load tms
    runfolder "$RUN/test"
    cp -r tests/bin/Release/net48/. "$RUN/test/"
    cd "$RUN/test"
    set +e
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$(ls -d "$HOME"/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe" TESTS.dll -parallel none -noshadow -xml results.xml "${@:2}" 2>&1 | tee output.txt
    rc=${PIPESTATUS[0]}
    set -e
    passed=$(grep -o 'passed="[0-9]*"' results.xml 2>/dev/null | head -1 | grep -o '[0-9]*' || echo 0)
    failed=$(grep -o 'failed="[0-9]*"' results.xml 2>/dev/null | head -1 | grep -o '[0-9]*' || echo 0)
    echo "${passed:-0} passed, ${failed:-0} failed"
    exit $rc ;;
  start)
    build; db
    runfolder "$RUN/app"
    cp -r bin/Release/net48/. "$RUN/app/"
    cd "$RUN/app" && exec mono TRANSPORTMANAGEMENTSOFTWARE.exe ;;
  *) echo "usage: $0 build|db|test|start" >&2; exit 2 ;;
esac
