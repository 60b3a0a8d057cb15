#!/usr/bin/env bash
# ./run.sh start  builds and serves the site at http://127.0.0.1:8080/ until stopped
# ./run.sh test   builds, recreates the database, serves the site on 8081 and runs the tests
set -euo pipefail
cd "$(dirname "$0")"
SRC=$PWD/src
PIDS=()

database() {
    if ! mysqladmin ping >/dev/null 2>&1; then service mariadb start >/dev/null; fi
    if [ "${1:-}" = reset ]; then mysql -e "DROP DATABASE IF EXISTS finalProjectDB"; fi
    mysql -e "USE finalProjectDB" 2>/dev/null || mysql < src/App_Data/schema.sql
}

serve() {  # serve PORT FCGI_PORT
    TMP=$(mktemp -d)
    sed -e "s|@SRC@|$SRC|g; s|@PORT@|$1|g; s|@FCGI@|$2|g; s|@TMP@|$TMP|g" nginx.conf > "$TMP/nginx.conf"
    MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SRC"/ /socket=tcp:127.0.0.1:"$2" > "$TMP/mono.log" 2>&1 &
    PIDS+=($!)
    nginx -c "$TMP/nginx.conf" &
    PIDS+=($!)
    trap 'kill "${PIDS[@]}" 2>/dev/null || true' EXIT
    for _ in $(seq 120); do
        if curl -sf -o /dev/null "http://127.0.0.1:$1/"; then return 0; fi
        sleep 1
    done
    echo "the site did not start; see $TMP/mono.log" >&2
    return 1
}

case "${1:-}" in
    start)
        database
        dotnet build src -nologo -v q -clp:ErrorsOnly
        serve 8080 9080
        echo "serving http://127.0.0.1:8080/ (Ctrl-C stops)"
        wait ;;
    test)
        dotnet build src -nologo -v q -clp:ErrorsOnly
        database reset
        serve 8081 9081
        SITE_URL=http://127.0.0.1:8081/ dotnet test tests -nologo ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2 ;;
esac
