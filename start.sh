#!/bin/bash
# Starts the mall: the SQL Server stand-in, a local mail server, fastcgi-mono-server4 and Apache.
# Usage: ./start.sh            (serves http://127.0.0.1:8080/ until Ctrl-C)
# Environment: DATA (./data), RUN (./run). The ports are fixed: the site's address and mail server come from the
# database's YX_WebInfo row (8080, 2525) and Web.config names the database at port 1433.
ROOT="$(cd "$(dirname "$0")" && pwd)"
PORT=8080; FCGI=9000; SQLPORT=1433; SMTPPORT=2525
DATA=${DATA:-$ROOT/data}; RUN=${RUN:-$ROOT/run}
USER_=$(id -un); [ "$USER_" = root ] && USER_=www-data
mkdir -p "$DATA" "$RUN"
export MONO_IOMAP=all
pids=()
stop() { kill "${pids[@]}" 2>/dev/null; [ -f "$RUN/apache.pid" ] && kill "$(cat "$RUN/apache.pid")" 2>/dev/null; wait 2>/dev/null; exit 0; }
trap stop INT TERM EXIT

dotnet "$ROOT/stubs/sqlserver/bin/SqlServer.dll" "$SQLPORT" "$DATA" "$ROOT/web/App_Data" > "$RUN/sqlserver.log" 2>&1 & pids+=($!)
/usr/bin/python3 -m aiosmtpd -n -c aiosmtpd.handlers.Mailbox "$RUN/mail" -l "127.0.0.1:$SMTPPORT" > "$RUN/smtp.log" 2>&1 & pids+=($!)
for i in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$SQLPORT") 2>/dev/null && break; sleep 0.2; done
fastcgi-mono-server4 "/applications=/:$ROOT/web" "/socket=tcp:127.0.0.1:$FCGI" > "$RUN/fastcgi.log" 2>&1 & pids+=($!)
apache2 -f "$ROOT/conf/apache.conf" -DFOREGROUND -C "Define ROOT $ROOT" -C "Define RUN $RUN" -C "Define PORT $PORT" \
  -C "Define FCGI $FCGI" -C "Define USER $USER_" > "$RUN/apache.log" 2>&1 & pids+=($!)
for i in $(seq 300); do curl -sf -o /dev/null "http://127.0.0.1:$PORT/Admin/YX_readme.aspx" && break; sleep 0.5; done
echo "The mall is at http://127.0.0.1:$PORT/ (administration: http://127.0.0.1:$PORT/Admin/index.aspx)"
wait
