#!/bin/sh
# Serves the site folder $1 on http://127.0.0.1:$2/ : nginx in front of Mono's FastCGI server.
set -e
site=$(cd "$1" && pwd)
run=$(mktemp -d)
cat > "$run/nginx.conf" <<EOF
user root;
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    charset utf-8;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$2;
        root $site;
        # Mono's IOMAP no longer folds letter case: the code links admin_Main.aspx also as admin_main.aspx.
        rewrite (?i)^/admin_main\.aspx\$ /admin_Main.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$run/fastcgi.sock;
        }
    }
}
EOF
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$run/fastcgi.sock" &
trap 'kill $! 2>/dev/null; rm -rf "$run"' EXIT INT TERM
echo "http://127.0.0.1:$2/"
nginx -c "$run/nginx.conf"
