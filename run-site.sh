#!/usr/bin/env bash
# Starts VelbeVio on 127.0.0.1: builds, lays out the site folder, starts MariaDB (database velbevio,
# loaded with the schema and first-start data when it is new), fastcgi-mono-server4 and nginx-light,
# and prints the admin's address. `bash run-site.sh stop` stops the web servers.
set -euo pipefail
cd "$(dirname "$0")"
top=$PWD
site=${SITE:-$top/site}
db=${DB:-velbevio}
port=${PORT:-8080}
fcgi=${FCGI_PORT:-9000}
export MONO_IOMAP=all

stop() {
  [ -f "$site/nginx.pid" ] && nginx -p "$site" -c "$site/nginx.conf" -s stop 2>/dev/null || true
  pkill -f "fastcgi-mono-server4.*$site" 2>/dev/null || true
  sleep 1
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop

parts="005_HttpHandler/HttpHandler.csproj 007_VelbeVioAdmin/VelbeVioAdmin.csproj 012_WebInstall/WebInstall.csproj 017_WebUser/WebUser.csproj 003_CmsHtmlCmd/CmsHtmlCmd.csproj 014_WebTask/WebTask.csproj 004_FileZip/FileZip.csproj"
for p in $parts; do dotnet build "$p" -nologo -v q; done

# A new database gets a fresh site folder; a restart with the same database keeps the folder, with
# all the site wrote into it (its web.config and the programs' .exe.config too).
if ! mariadb -e "select 1" >/dev/null 2>&1; then service mariadb start || service mysql start; fi
newdb=0; mariadb -e "use $db" 2>/dev/null || newdb=1
[ "$newdb" = 0 ] || rm -rf "$site"
mkdir -p "$site/bin" "$site/Admin" "$site/tmp"
out() { if [ -n "${VBOUT:-}" ]; then echo "$VBOUT/$(basename "$1" .csproj)/bin/net48"; else echo "$(dirname "$1")/bin/Debug/net48"; fi; }
for p in $parts; do cp -f "$(out "$p")"/*.dll "$site/bin/"; done
cp -f "$(out 001_Base/Base.csproj)"/SQLite.Interop.dll "$site/bin/" 2>/dev/null || true
# The admin starts CmsHtmlCmd, Web.Task and FileZip from the site's bin/, each with its own config.
for p in 003_CmsHtmlCmd/CmsHtmlCmd.csproj 014_WebTask/WebTask.csproj 004_FileZip/FileZip.csproj; do
  for f in "$(out "$p")"/*.exe; do
    cp -f "$f" "$site/bin/"
    [ ! -f "$f.config" ] || [ -f "$site/bin/$(basename "$f").config" ] || sed "s|Database=velbevio;|Database=$db;|" "$f.config" > "$site/bin/$(basename "$f").config"
  done
done
[ -f "$site/web.config" ] || sed "s|<add key=\"WebAdminDir\" value=\"\" />|<add key=\"WebAdminDir\" value=\"$site/Admin/\" />|; s|Database=velbevio;|Database=$db;|" 007_VelbeVioAdmin/web.config > "$site/web.config"
mkdir -p "$site/language" && cp -r 013_WebLanguage/language/. "$site/language/"
# The folders that the install (VelbeVio/Install/Login.aspx) makes: templates, caches, logs, uploads.
(cd "$site" && mkdir -p FileCache Template/LabelJs Template/Velbevio_List Template/Velbevio_Spread Template/Velbevio_StyleModule \
  Template/Velbevio_Tem Template/System/Arti_Info Template/System/DataBase Template/System/Model Log/Error Log/Operating DbBack \
  Pic/Cache RunFile SystemWebZip FtpFile UpLoadFile/Temp)

# Each page's markup goes to the URL that the code links to: the admin under Admin/ (its Sys folder
# as System/, root pages named Admin_A_B_Page under Admin/A/B/), 007's VelbeVio/* at the site's
# root, the member pages under User/ and their admin pages under Admin/User/.
place() { mkdir -p "$(dirname "$2")"; cp "$1" "$2"; }
(cd 007_VelbeVioAdmin/src && find . \( -name '*.aspx' -o -name '*.ascx' -o -name '*.ashx' \) | sed 's|^\./||') | while read -r rel; do
  src=007_VelbeVioAdmin/src/$rel
  case "$rel" in
    VelbeVio/*) place "$src" "$site/${rel#VelbeVio/}" ;;
    Sys/*) place "$src" "$site/Admin/System/${rel#Sys/}" ;;
    */*) place "$src" "$site/Admin/$rel" ;;
    *) cls=$(grep -o 'Inherits="[^"]*"' "$src" | sed 's/Inherits="//; s/"//' || true)
       stem=${rel%.*}
       case "$cls" in
         Admin_*) dir=${cls%_"$stem"}; place "$src" "$site/${dir//_//}/$rel" ;;
         *) place "$src" "$site/Admin/$rel" ;;
       esac ;;
  esac
done
(cd 017_WebUser/src && find . \( -name '*.aspx' -o -name '*.ascx' \) | sed 's|^\./||') | while read -r rel; do
  place "017_WebUser/src/$rel" "$site/$rel"
done
# The updater's pages (012), under the admin's System/Update/.
for f in 012_WebInstall/src/UpdatePage/*.aspx; do place "$f" "$site/Admin/System/Update/$(basename "$f")"; done

# The database: created with its user, schema and first-start data when it does not exist yet.
# INSTALL=1 leaves a new database empty and the site without the install lock, for the install
# wizard (/Install/); otherwise the site is installed and locked as the wizard's finish locks it.
if [ "$newdb" = 1 ]; then
  mariadb -e "CREATE DATABASE $db CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'velbevio'@'127.0.0.1' IDENTIFIED BY 'velbevio';
    CREATE USER IF NOT EXISTS 'velbevio'@'localhost' IDENTIFIED BY 'velbevio';
    GRANT ALL ON $db.* TO 'velbevio'@'127.0.0.1'; GRANT ALL ON $db.* TO 'velbevio'@'localhost';"
  if [ "${INSTALL:-}" != 1 ]; then
    mariadb "$db" < 007_VelbeVioAdmin/db/schema.sql
    mariadb "$db" < 007_VelbeVioAdmin/db/data.sql
  fi
fi
[ "${INSTALL:-}" = 1 ] || [ -f "$site/Install/lock.config" ] || printf '<?xml version="1.0"?>\n<root>\n<createtime>%s</createtime>\n</root>' "$(date '+%Y/%m/%d %H:%M:%S')" > "$site/Install/lock.config"
# The wizard's table definitions and first-start rows, made from schema.sql and data.sql.
python3 007_VelbeVioAdmin/db/install_sql.py "$db" "$site/Install/SQL"

cat > "$site/nginx.conf" <<CONF
worker_processes 1;
pid $site/nginx.pid;
error_log $site/nginx-error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $site/tmp/body;
  fastcgi_temp_path $site/tmp/fastcgi;
  proxy_temp_path $site/tmp/proxy;
  uwsgi_temp_path $site/tmp/uwsgi;
  scgi_temp_path $site/tmp/scgi;
  client_max_body_size 100m;
  server {
    listen 127.0.0.1:$port;
    root $site;
    index Default.aspx default.aspx index.html;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_index Default.aspx;
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
CONF
nohup fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:$fcgi > "$site/fastcgi.log" 2>&1 &
nginx -p "$site" -c "$site/nginx.conf"
for i in $(seq 1 60); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/Admin/Login.aspx" || true)
  [ "$code" != "000" ] && [ "$code" != "502" ] && break
  sleep 1
done
echo "VelbeVio admin: http://127.0.0.1:$port/Admin/Login.aspx (admin / velbevio)"
echo "Members:        http://127.0.0.1:$port/User/Login.aspx"
