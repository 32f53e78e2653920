#!/bin/bash
# Stand-in for the board: builds ptyshim.so and Board.exe where they are missing, starts the cable,
# lets the board receive one firmware update into OUTPUT-FILE, then, once T-Boot has had a second
# to read the last ACK, ends the cable.
# Usage: stubs/board.sh OUTPUT-FILE
. "$(dirname "$0")/cable.sh"
[ -f "$stubs/Board.exe" ] || mcs -out:"$stubs/Board.exe" "$stubs/Board.cs"
LD_PRELOAD="$stubs/ptyshim.so" mono "$stubs/Board.exe" /tmp/tboot-board "$1"
sleep 1
kill $cable
