# Stand-in for the cable to the board: a pseudo-terminal pair made with socat, T-Boot's end linked
# as /dev/ttyUSB9 and the board's end as /tmp/tboot-board. Sourced by board.sh and the test
# script; builds ptyshim.so where it is missing and leaves socat's process id in $cable.
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
[ -f "$stubs/ptyshim.so" ] || gcc -shared -fPIC -o "$stubs/ptyshim.so" "$stubs/ptyshim.c" -ldl
rm -f /dev/ttyUSB9 /tmp/tboot-board
socat pty,raw,echo=0,link=/dev/ttyUSB9 pty,raw,echo=0,link=/tmp/tboot-board &
cable=$!
while [ ! -e /dev/ttyUSB9 ] || [ ! -e /tmp/tboot-board ]; do sleep 0.1; done
