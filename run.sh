#!/usr/bin/env bash
# ./run.sh start : MariaDB、数据表、编译、本机网站与授权服务替身，输出登录地址
# ./run.sh test  : 同上（测试用的网站副本与数据库），运行测试后停止网站
set -e
cd "$(dirname "$0")"
ROOT=$PWD RUN=/tmp/security-run PORT=8080 FCGI=9000 DB=cashbook
[ "$1" = test ] && DB=cashbook_test

# 安装本机缺少的软件
PKGS="mono-fastcgi-server4 nginx-light mariadb-server"
dpkg -s $PKGS >/dev/null 2>&1 || { export DEBIAN_FRONTEND=noninteractive
    apt-get install -y -q $PKGS || { apt-get update -q && apt-get install -y -q $PKGS; }; }

stop() {
    [ -f $RUN/nginx.pid ] && kill "$(cat $RUN/nginx.pid)" 2>/dev/null || true
    [ -f $RUN/fcgi.pid ] && kill "$(cat $RUN/fcgi.pid)" 2>/dev/null || true
}
stop; rm -rf $RUN; mkdir -p $RUN

# 数据库：MariaDB 代替 MSSQL，网站以 cashbook 账户经 127.0.0.1 登录
mariadb -e 'select 1' >/dev/null 2>&1 || service mariadb start >/dev/null
[ "$1" = test ] && mariadb -e "drop database if exists $DB"
mariadb -e "create database if not exists $DB; create user if not exists 'cashbook'@'127.0.0.1' identified by 'cashbook'; grant all on $DB.* to 'cashbook'@'127.0.0.1';"
mariadb $DB < db/schema.sql

# 编译到 web/bin，网站副本放在 $RUN/web
dotnet build Security.csproj -nologo -v q
cp -r web $RUN/web
if [ "$1" = test ]; then
    cp tests/probe.aspx $RUN/web/ebook/
    sed -i "s/Database=cashbook/Database=$DB/" $RUN/web/web.config
fi

# 网站：fastcgi-mono-server4（/ 为网站，/ashx 为授权服务替身）在 nginx 之后
fastcgi-mono-server4 /applications=/:$RUN/web/,/ashx:$ROOT/stubs/ /socket=tcp:127.0.0.1:$FCGI >$RUN/fcgi.log 2>&1 &
echo $! > $RUN/fcgi.pid
cat > $RUN/nginx.conf <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $RUN/web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI;
        }
    }
}
CONF
nginx -c $RUN/nginx.conf
until curl -sf -o /dev/null http://127.0.0.1:$PORT/ebook/login.aspx; do sleep 1; done

if [ "$1" = test ]; then
    trap stop EXIT
    python3 -m unittest discover -v -s tests
else
    echo "http://127.0.0.1:$PORT/ebook/login.aspx"
fi
