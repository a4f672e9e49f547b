#!/usr/bin/env bash
# Builds the library and the stand-ins into <site>/bin, then serves the site at
# http://127.0.0.1:<port>/ with nginx and fastcgi-mono-server4 until stopped.
# Usage: ./start.sh [site folder, default src] [port, default 8080]
set -e
cd "$(dirname "$0")"
site=$(realpath "${1:-src}")
port=${2:-8080}
for p in EvreTix/EvreTix.csproj stubs/Stubs.csproj; do
  dotnet build -nologo -v q "$p" -p:OutputPath="$site/bin/"
done
run=$(mktemp -d)
chmod 755 "$run"
cat > "$run/nginx.conf" <<CONF
daemon off;
user $(id -un);
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  charset utf-8;
  client_body_temp_path $run/body;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$port;
    location / {
      fastcgi_pass unix:$run/fastcgi.sock;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=unix /filename="$run/fastcgi.sock" &
nginx -c "$run/nginx.conf" -p "$run" &
wait
