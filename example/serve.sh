#!/bin/bash
# Starts the example site (and the tests' own pages under /tests/) on fastcgi-mono-server4 behind nginx,
# at http://127.0.0.1:$PORT/ (PORT defaults to 8080), and stops both when it is stopped.
set -e
site=$(cd "$(dirname "$0")" && pwd)
pages=$(cd "$site/../tests/pages" && pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
run=$(mktemp -d)
cat > "$run/nginx.conf" <<EOF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$PORT;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $site\$fastcgi_script_name;
        }
    }
}
EOF
fastcgi-mono-server4 /applications=/:"$site",/tests/:"$pages" /socket=tcp:127.0.0.1:$FCGI_PORT > "$run/fastcgi.log" 2>&1 &
fcgi=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $fcgi $web; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "http://127.0.0.1:$PORT/Default.aspx"
wait
