#!/bin/bash
# Builds the control and the stand-in, starts the example site on the host, runs all the tests, and stops the site.
set -e
cd "$(dirname "$0")/.."
dotnet build src
dotnet build stubs
(cd tests && npm ci --no-audit --no-fund)
export PORT=${PORT:-8080}
example/serve.sh &
site=$!
trap 'kill $site' EXIT
# the first request compiles the site's pages
for i in $(seq 120); do
    curl -fs -o /dev/null "http://127.0.0.1:$PORT/Default.aspx" && break
    sleep 1
done
cd tests && npm test
