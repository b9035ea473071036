#!/usr/bin/env bash
# Installs what is missing, builds, starts MariaDB and serves the site on 127.0.0.1:${MES_PORT:-8080}.
# test.sh sources this file for the same steps.
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
RUN="$ROOT/.run"
MES_PORT="${MES_PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-9000}"
STARTED=()

install_missing() {
  local pkgs=()
  command -v mono >/dev/null || pkgs+=(mono-complete)
  command -v fastcgi-mono-server4 >/dev/null || pkgs+=(mono-fastcgi-server4)
  command -v nginx >/dev/null || pkgs+=(nginx-light)
  command -v mariadbd >/dev/null || pkgs+=(mariadb-server)
  if ((${#pkgs[@]})); then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${pkgs[@]}" >/dev/null
  fi
  (cd "$ROOT/src" && npm ci --no-audit --no-fund >/dev/null)
}

build() {
  dotnet build "$ROOT/src/MESWebSite.csproj" -nologo -v q
}

start_db() {
  mkdir -p "$RUN"
  if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
    mariadbd --user=mysql --bind-address=127.0.0.1 >"$RUN/mariadb.log" 2>&1 &
    STARTED+=($!)
    for _ in $(seq 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 1; done
  fi
  mariadb -e "CREATE USER IF NOT EXISTS 'mes'@'127.0.0.1' IDENTIFIED BY 'mes'; GRANT ALL ON MES.* TO 'mes'@'127.0.0.1';"
}

# load_db recreate: drop MES first; load_db keep: load db/*.sql only into a new database
load_db() {
  [ "$1" = recreate ] && mariadb -e "DROP DATABASE IF EXISTS MES"
  if ! mariadb -e "USE MES" 2>/dev/null; then
    mariadb -e "CREATE DATABASE MES CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci"
    for f in "$ROOT"/db/*.sql; do mariadb MES <"$f"; done
  fi
}

start_site() {
  mkdir -p "$RUN/nginx" "$ROOT/src/images" "$ROOT/src/video"
  cp /usr/lib/mono/4.5/fastcgi-mono-server4.exe "$RUN/"
  sed 's#</configuration>#<runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime></configuration>#' \
    /usr/lib/mono/4.5/fastcgi-mono-server4.exe.config >"$RUN/fastcgi-mono-server4.exe.config"
  cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx/error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $RUN/nginx;
  fastcgi_temp_path $RUN/nginx;
  proxy_temp_path $RUN/nginx;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$MES_PORT;
    root $ROOT/src;
    index Login.aspx;
    location ~* \.(js|css|png|gif|jpg|svg|pdf|xls|xlsx|mp4)$ { }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_index Login.aspx;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
  mono "$RUN/fastcgi-mono-server4.exe" /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
    >"$RUN/fastcgi.log" 2>&1 &
  STARTED+=($!)
  nginx -c "$RUN/nginx.conf" -g 'daemon off;' &
  STARTED+=($!)
  for _ in $(seq 120); do
    curl -fs -o /dev/null "http://127.0.0.1:$MES_PORT/Login.aspx" && return 0
    sleep 1
  done
  echo "the site did not answer" >&2
  return 1
}

stop_started() {
  for ((i = ${#STARTED[@]} - 1; i >= 0; i--)); do
    kill "${STARTED[i]}" 2>/dev/null || true
    wait "${STARTED[i]}" 2>/dev/null || true
  done
}

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
  trap stop_started EXIT
  install_missing
  build
  start_db
  load_db keep
  start_site
  echo "MES is served at http://127.0.0.1:$MES_PORT/Login.aspx (login admin / admin123); Ctrl+C stops it."
  wait
fi
