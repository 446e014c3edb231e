#!/usr/bin/env bash
# The Dispatch register: ./dispatch.sh start | test  (see README.md)
set -e
root=$(cd "$(dirname "$0")" && pwd)
run=$root/.run
pids=()

install() {
  local need=()
  for p in mono-devel mono-fastcgi-server4 nginx-light mariadb-server; do
    dpkg -s $p >/dev/null 2>&1 || need+=($p)
  done
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
  fi
  dotnet build "$root/stubs" -v q -nologo
}

serve() {
  rm -rf "$run" && mkdir -p "$run/db"
  mariadb-install-db --no-defaults --datadir="$run/db" --user=root --auth-root-authentication-method=socket >/dev/null
  mariadbd --no-defaults --datadir="$run/db" --user=root --socket="$run/db.sock" --port=3307 \
    --bind-address=127.0.0.1 --sql-mode=ORACLE --lower-case-table-names=1 --pid-file="$run/db.pid" \
    --log-error="$run/db.log" & pids+=($!)
  for i in $(seq 60); do mariadb -S "$run/db.sock" -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
  mariadb -S "$run/db.sock" < "$root/src/App_Data/schema.sql"
  mariadb -S "$run/db.sock" < "$root/stubs/oracle.sql"
  fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9001 > "$run/mono.log" 2>&1 & pids+=($!)
  cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:8080;
    root $root/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9001;
    }
  }
}
CONF
  nginx -p "$run" -c "$run/nginx.conf" & pids+=($!)
  sleep 2
}

stop() { kill "${pids[@]}" 2>/dev/null; wait 2>/dev/null; true; }

case "$1" in
  start|test) ;;
  *) echo "usage: $0 start|test"; exit 2 ;;
esac
install; trap stop EXIT; serve
if [ "$1" = start ]; then
  echo "Dispatch register: http://127.0.0.1:8080/logon.aspx (Ctrl-C stops)"
  wait
else
  dotnet test "$root/tests"
fi
