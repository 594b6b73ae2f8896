#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:$PORT/ (8080): the SQL Server stand-in, Debian's aiosmtpd as the mail
# server, fastcgi-mono-server4 for web/ and nginx in front. Ctrl-C stops all four.
# SITE, DATA, PORT, SQL_PORT, FCGI_PORT and SMTP (host:port) may be set to run another copy (the tests do).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
SITE=${SITE:-$here/web} DATA=${DATA:-$here/data}
PORT=${PORT:-8080} SQL_PORT=${SQL_PORT:-1433} FCGI_PORT=${FCGI_PORT:-9000} SMTP=${SMTP:-127.0.0.1:25}
mkdir -p "$DATA/nginx"
[ -f "$here/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" ] && [ -f "$SITE/Bin/AspNetPager.dll" ] \
  || dotnet build -v q "$here/Site.sln"
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT INT TERM
wait_port() { for i in $(seq 1 300); do (exec 3<>"/dev/tcp/$1/$2") 2>/dev/null && return 0; sleep 0.2; done; echo "no answer on $1:$2"; exit 1; }

dotnet "$here/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" "$SQL_PORT" "$DATA/TaoBaoDB.db" "$SITE/App_Data/TaoBaoDB.sql" &
[ -d "$DATA/mail/new" ] || rm -rf "$DATA/mail"
/usr/bin/python3 -m aiosmtpd -n -l "$SMTP" -c aiosmtpd.handlers.Mailbox "$DATA/mail" &
MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$SITE"/ --socket=tcp:127.0.0.1:"$FCGI_PORT" &
cat > "$DATA/nginx/nginx.conf" <<CONF
daemon off;
user $(id -un) $(id -gn);
worker_processes 1;
pid $DATA/nginx/nginx.pid;
error_log $DATA/nginx/error.log;
events { worker_connections 256; }
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_max_body_size 8m;
  client_body_temp_path $DATA/nginx/body; fastcgi_temp_path $DATA/nginx/fastcgi;
  proxy_temp_path $DATA/nginx/proxy; uwsgi_temp_path $DATA/nginx/uwsgi; scgi_temp_path $DATA/nginx/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location ~* ^/(App_Data|App_Code|Bin)/|\.(cs|config|sql)\$ { return 404; }
    location /upfiles/ { alias $SITE/UpFiles/; }
    location = /Help/ { index Default.html; }
    location ~* (\.(aspx|axd|ashx)|/)\$ {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_index Default.aspx;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$DATA/nginx/nginx.conf" &
wait_port 127.0.0.1 "$SQL_PORT"; wait_port "${SMTP%:*}" "${SMTP#*:}"; wait_port 127.0.0.1 "$FCGI_PORT"; wait_port 127.0.0.1 "$PORT"
echo "site: http://127.0.0.1:$PORT/  admin: http://127.0.0.1:$PORT/Admin/  mail: $DATA/mail/new/"
wait -n
