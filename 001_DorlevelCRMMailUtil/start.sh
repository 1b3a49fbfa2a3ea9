#!/usr/bin/env bash
# Serves this web application on 127.0.0.1: nginx in front of fastcgi-mono-server4, both on free ports,
# with their config, pid and logs in a temporary folder. Build the project first. Ctrl-C stops both.
# The application folder is this one, or the one given (003_DorlevelCRMQuataza).
set -euo pipefail
APP="$(cd "${1:-$(dirname "$0")}" && pwd)"
TMP="$(mktemp -d)"
free_port() { python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'; }
PORT="${PORT:-$(free_port)}"
FCGI_PORT="$(free_port)"
mkdir -p "$TMP/logs" "$TMP/temp"
cat > "$TMP/nginx.conf" <<CONF
daemon off;
pid $TMP/nginx.pid;
error_log $TMP/logs/error.log;
events { worker_connections 64; }
http {
    access_log $TMP/logs/access.log;
    client_body_temp_path $TMP/temp/body;
    proxy_temp_path $TMP/temp/proxy;
    fastcgi_temp_path $TMP/temp/fastcgi;
    uwsgi_temp_path $TMP/temp/uwsgi;
    scgi_temp_path $TMP/temp/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $APP;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
# Not tr_TR: under it Mono's server misnames the request headers (Cookie becomes COOKıE).
export LANG=C.UTF-8 MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$APP" /socket=tcp:127.0.0.1:"$FCGI_PORT" > "$TMP/logs/fastcgi.log" 2>&1 &
FCGI_PID=$!
nginx -p "$TMP" -e "$TMP/logs/error.log" -c "$TMP/nginx.conf" &
NGINX_PID=$!
trap 'kill $NGINX_PID $FCGI_PID 2>/dev/null; wait; rm -rf "$TMP"' EXIT
trap 'exit 0' INT TERM
echo "Serving $APP at http://127.0.0.1:$PORT/ (logs in $TMP/logs; Ctrl-C stops)"
wait -n $NGINX_PID $FCGI_PID
