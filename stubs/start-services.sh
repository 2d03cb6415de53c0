#!/bin/sh
# Starts the stand-ins for the outside services in the background: the sign-in/score platform and
# the speech-scoring service (WebServices) and the game server (GameServer, when built).
# Run from the repo root after `dotnet build`. Ports: platform 18080, speech 18081, game 18082.
# Output, uploads.log and the pids go to $RUN_DIR (default /tmp/garvadex-services);
# stop with: kill $(cat /tmp/garvadex-services/services.pids)
RUN_DIR=${RUN_DIR:-/tmp/garvadex-services}
mkdir -p "$RUN_DIR"
: > "$RUN_DIR/services.pids"

# Prints file $1 once it holds the line $2 saying where the last service listens (waits up to 10 s).
show() {
    for i in $(seq 20); do
        grep -q "$2" "$1" && break
        sleep 0.5
    done
    cat "$1"
}

dotnet stubs/WebServices/bin/Debug/net10.0/WebServices.dll --platform 18080 --speech 18081 \
    --log "$RUN_DIR/uploads.log" > "$RUN_DIR/webservices.out" 2>&1 &
echo $! >> "$RUN_DIR/services.pids"
show "$RUN_DIR/webservices.out" "speech listening"

if [ -f stubs/GameServer/bin/Debug/net48/GameServer.exe ]; then
    mono stubs/GameServer/bin/Debug/net48/GameServer.exe 18082 > "$RUN_DIR/gameserver.out" 2>&1 &
    echo $! >> "$RUN_DIR/services.pids"
    show "$RUN_DIR/gameserver.out" "listening"
else
    echo "game server not built (stubs/GameServer/bin/Debug/net48/GameServer.exe missing)"
fi
echo "pids in $RUN_DIR/services.pids, output in $RUN_DIR"
