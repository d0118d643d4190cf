#!/usr/bin/env bash
# Starts the site: Mono's ASP.NET (fastcgi-mono-server4) behind nginx, both on 127.0.0.1.
# Settings: PORT (default 8080) and WEBROOT (default src/ beside this script, built with dotnet build).
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
root=$(cd "${WEBROOT:-$here/src}" && pwd)
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
[ -f "$root/App_Data/YX_Data.db" ] || sqlite3 "$root/App_Data/YX_Data.db" < "$root/App_Data/YX_Data.sql" > /dev/null
cat > "$run/nginx.conf" <<EOF
$([ "$(id -u)" = 0 ] && echo "user root;")
daemon off;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$port;
        root $root;
        index Default.aspx;
        charset utf-8;
        location /webedit/ { alias $here/stubs/webedit/; }
        location / {
            fastcgi_pass unix:$run/mono.sock;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
EOF
fastcgi-mono-server4 /applications=/:"$root"/ /socket=unix:"$run/mono.sock" &
nginx -p "$run" -c "$run/nginx.conf" &
echo "The site: http://127.0.0.1:$port/"
wait
