#!/usr/bin/env bash
# Serves the portal on 127.0.0.1 (build first: dotnet build Program.sln). Starts the SQL Server
# stand-in, the outside-services stand-in, mono-fastcgi-server4 with this site and nginx in front
# of it, each on a port of 127.0.0.1, and stops them all on Ctrl-C or TERM.
#
#   bash track_portal/serve.sh [--port 8080] [--sql-port 14330] [--apis-port 18090]
#                                 [--fastcgi-port 19000] [--dir DIR]
#
# DIR (default track_portal/run) holds what a run makes: a copy of the site whose web.config
# names the ports above, the database file, the outside-services data file (external-apis.json,
# kept when it exists), the nginx configuration and the logs. The portal installs its database
# on the first sign-in; the base data has the user admin with password admin.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
repo="$(dirname "$here")"
port=8080
sql_port=14330
apis_port=18090
fastcgi_port=19000
dir="$here/run"
while [ $# -gt 0 ]; do
  case "$1" in
    --port) port="$2" ;;
    --sql-port) sql_port="$2" ;;
    --apis-port) apis_port="$2" ;;
    --fastcgi-port) fastcgi_port="$2" ;;
    --dir) dir="$2" ;;
    *) echo "unknown option $1" >&2; exit 2 ;;
  esac
  shift 2
done

if [ ! -f "$here/bin/track_portal.dll" ]; then
  echo "build first: dotnet build Program.sln" >&2
  exit 1
fi

mkdir -p "$dir"
dir="$(cd "$dir" && pwd)"
site="$dir/site"
rm -rf "$site"
mkdir -p "$site" "$dir/nginx"
cp -r "$here"/bin "$here"/Content "$here"/Controls "$here"/Database "$here"/*.aspx "$here"/web.config "$site"/
for folder in Attendance Employees ImportExport ServiceScales; do
  cp -r "$here/$folder" "$site"/
done
sed -i -e "s/127\.0\.0\.1,14330/127.0.0.1,$sql_port/" -e "s#http://127\.0\.0\.1:18090#http://127.0.0.1:$apis_port#" "$site/web.config"

pids=()
stop() {
  for pid in "${pids[@]}"; do
    kill "$pid" 2>/dev/null || true
  done
}
trap stop EXIT
trap 'exit 0' INT TERM

dotnet "$repo/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" --port "$sql_port" --data "$dir/timetrack.sqlite" >"$dir/sqlserver.log" 2>&1 &
pids+=($!)
dotnet "$repo/stubs/ExternalApis/bin/Debug/net10.0/ExternalApis.dll" --port "$apis_port" --data "$dir/external-apis.json" >"$dir/external-apis.log" 2>&1 &
pids+=($!)
# The code builds paths with backslashes (Database\sql.sql, Content\Menu\menu.xml).
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:"$fastcgi_port" >"$dir/fastcgi.log" 2>&1 &
pids+=($!)

cat >"$dir/nginx.conf" <<EOF
daemon off;
worker_processes 1;
pid $dir/nginx/nginx.pid;
error_log $dir/nginx/error.log;
events { worker_connections 64; }
http {
    access_log $dir/nginx/access.log;
    client_body_temp_path $dir/nginx/body;
    fastcgi_temp_path $dir/nginx/fastcgi;
    proxy_temp_path $dir/nginx/proxy;
    uwsgi_temp_path $dir/nginx/uwsgi;
    scgi_temp_path $dir/nginx/scgi;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location = / { return 302 /Default.aspx; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fastcgi_port;
        }
    }
}
EOF
nginx -c "$dir/nginx.conf" -p "$dir/nginx/" -e "$dir/nginx/error.log" &
pids+=($!)

echo "Portal: http://127.0.0.1:$port/Login.aspx (user admin, password admin)"
wait
