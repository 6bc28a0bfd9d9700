#!/bin/bash
# Runs the server as a user would.
set -m
t=$(mktemp -d); p=0; f=0
dotnet build src -o $t/bin >/dev/null || exit 1
echo seats=2 > $t/Alpha
timeout 60 dotnet $t/bin/Program.dll $t & pid=$!
trap "kill $pid 2>&-" EXIT
for i in {1..50}; do curl -s localhost:27000 && break; sleep 0.2; done
ok() { [ "$1" = "$2" ] && ((++p)) || { ((++f)); echo "FAIL $3: $1"; }; }
ok "$(curl -s localhost:27000/Alpha)" seats=2 file
ok $(curl -s -w %{http_code} localhost:27000/Beta) 404 missing
timeout 20 dotnet $t/bin/Program.dll $t; ok $? 0 second
kill -INT $pid; wait $pid; ok $? 0 ctrl-c
echo "$p passed, $f failed"
[ $f = 0 ]
