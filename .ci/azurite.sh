#!/usr/bin/env bash
# Starts or stops azurite (Azure Storage emulator, npm package) on loopback for the storage tests.
# Usage: .ci/azurite.sh start|stop
# Env: AZURITE_DIR (install folder, default $HOME/.cache/azurite), AZURITE_BLOB_PORT (10000),
#      AZURITE_QUEUE_PORT (10001), AZURITE_TABLE_PORT (10002).
set -euo pipefail

VERSION=3.37.0
DIR=${AZURITE_DIR:-${HOME:-/tmp}/.cache/azurite}
BLOB_PORT=${AZURITE_BLOB_PORT:-10000}
QUEUE_PORT=${AZURITE_QUEUE_PORT:-10001}
TABLE_PORT=${AZURITE_TABLE_PORT:-10002}
PIDFILE=$DIR/azurite.pid
LOG=$DIR/azurite.log

port_open() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

start() {
  mkdir -p "$DIR"
  if [ ! -x "$DIR/node_modules/.bin/azurite" ] || \
     ! grep -q "\"version\": \"$VERSION\"" "$DIR/node_modules/azurite/package.json" 2>/dev/null; then
    echo "installing azurite@$VERSION into $DIR"
    npm install --prefix "$DIR" --no-audit --no-fund --loglevel=error "azurite@$VERSION" >/dev/null
  fi
  stop quiet
  # In-memory data; run from $DIR so no file lands in the working tree.
  (cd "$DIR" && exec ./node_modules/.bin/azurite --silent --skipApiVersionCheck --inMemoryPersistence \
    --blobHost 127.0.0.1 --blobPort "$BLOB_PORT" \
    --queueHost 127.0.0.1 --queuePort "$QUEUE_PORT" \
    --tableHost 127.0.0.1 --tablePort "$TABLE_PORT") >"$LOG" 2>&1 &
  echo $! >"$PIDFILE"
  for _ in $(seq 1 60); do
    if port_open "$BLOB_PORT" && port_open "$QUEUE_PORT" && port_open "$TABLE_PORT"; then
      echo "azurite $VERSION up on 127.0.0.1:$BLOB_PORT/$QUEUE_PORT/$TABLE_PORT (pid $(cat "$PIDFILE"))"
      return 0
    fi
    kill -0 "$(cat "$PIDFILE")" 2>/dev/null || break
    sleep 0.5
  done
  echo "azurite did not start; log:" >&2
  cat "$LOG" >&2 || true
  stop quiet
  return 1
}

stop() {
  [ -f "$PIDFILE" ] || return 0
  local pid
  pid=$(cat "$PIDFILE")
  if kill -0 "$pid" 2>/dev/null; then
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
    kill -9 "$pid" 2>/dev/null || true
    [ "${1:-}" = quiet ] || echo "azurite stopped (pid $pid)"
  fi
  rm -f "$PIDFILE"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
