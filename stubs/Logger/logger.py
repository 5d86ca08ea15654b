#!/usr/bin/env python3
"""Stand-in data logger for Podium Plus (the RCA40 lap timer and SWIS10 steering wheel are not here).

Makes a raw pseudo-terminal, links it as FOLDER/COM<port> (the program opens "COM<port>" in the folder
it runs in) and answers as the device would (../../../shared/PROTOCOL.md): '5' serves IMAGE as the
memory dump, '6'/'7' read and write the parameters kept in PARAMS (rewritten on each write), '8' clear
upload, and for a SWIS10 "4444" serial number and the hex upload ('U', '*', header, blocks, 'V'),
whose data goes to FOLDER/firmware.bin. Prints what it receives. Runs until killed.

usage: logger.py rca40|swis10 FOLDER [-p PORT] [-i IMAGE] [-s PARAMS] [-n SERIAL]
"""
import argparse, os, pty, select, signal, sys, time, tty

ap = argparse.ArgumentParser()
ap.add_argument('type', choices=['rca40', 'swis10'])
ap.add_argument('folder')
ap.add_argument('-p', '--port', type=int, default=1)
ap.add_argument('-i', '--image', help='memory image served by the dump')
ap.add_argument('-s', '--params', help='parameter file (default FOLDER/params.bin)')
ap.add_argument('-n', '--serial', type=int, default=1234)
a = ap.parse_args()

swis = a.type == 'swis10'
frame, code, plen = (16, 0xF0, 64) if swis else (8, 0xFF, 32)
block = 2048 if swis and a.port not in (1, 2) else 128      # what the PC receives per block
image = open(a.image, 'rb').read() if a.image else b''
pfile = a.params or os.path.join(a.folder, 'params.bin')
params = bytearray(open(pfile, 'rb').read()[:plen] if os.path.exists(pfile) else b'').ljust(plen, b'\0')

master, slave = pty.openpty()        # the slave stays open here, so the PC may open and close it
tty.setraw(slave)
link = os.path.join(a.folder, 'COM%d' % a.port)
if os.path.lexists(link):
    os.remove(link)
os.symlink(os.ttyname(slave), link)
signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))


def say(text):
    print(text, flush=True)


def read(n, timeout=2.0):
    """Up to n bytes, fewer if none come for timeout seconds."""
    data = b''
    while len(data) < n and select.select([master], [], [], timeout)[0]:
        data += os.read(master, n - len(data))
    return data


def xor(data):
    x = 0
    for b in data:
        x ^= b
    return x


def take():
    """A 128-byte block + XOR; answers 'a' or 'n' until a good one comes. None on silence."""
    while True:
        b = read(129)
        if len(b) < 129:
            return None
        good = xor(b[:128]) == b[128]
        os.write(master, b'a' if good else b'n')
        if good:
            return b[:128]


say('%s ready on %s (%s)' % (a.type, link, os.ttyname(slave)))
pending, i, sent, fours = [], 0, False, 0
try:
    while True:
        c = os.read(master, 1)[0]
        fours = fours + 1 if c == 0x34 else 0
        if c in (0x35, 0x36):                          # '5' memory dump, '6' read parameters
            data = image if c == 0x35 else bytes(params)
            n = len(data) // frame
            os.write(master, bytes([c, n & 255, n >> 8]))
            data += bytes(-len(data) % block)
            pending = [data[k:k + block] + bytes([xor(data[k:k + block])]) for k in range(0, len(data), block)]
            i, sent = 0, False
            say('%c: %d frames in %d blocks' % (c, n, len(pending)))
        elif c == 0x61 and pending:                    # 'a': next block, or done
            i += sent
            if i < len(pending):
                os.write(master, pending[i])
                sent = True
            else:
                pending = []
                say('blocks sent')
        elif c == 0x6E and pending and sent:           # 'n': the same block again
            os.write(master, pending[i])
            say('n: block %d again' % i)
        elif c == 0x37:                                # '7' write parameters
            b = read(130)
            good = len(b) == 130 and b[0] == code and xor(b[1:129]) == b[129]
            if good:
                params[:] = b[1:1 + plen]
                open(pfile, 'wb').write(params)
            os.write(master, b'a' if good else b'n')
            say('7: parameters %s: %s' % ('written' if good else 'refused', params.hex()))
        elif c == 0x38:
            say('8: clear upload')
        elif swis and fours == 4:                      # "4444" serial number
            os.write(master, bytes([a.serial >> 8, a.serial & 255, params[24]]))
            fours = 0
            say('4444: serial number %d' % a.serial)
        elif swis and c == 0x55:                       # 'U' upload: answer "U", then '*'
            os.write(master, b'U')
            say('U')
        elif swis and c == 0x2A:                       # '*', header block, data blocks
            header = take()
            firmware = b''
            for k in range(header[3] if header else 0):
                b = take()
                if b is None:
                    break
                firmware += b
                if k < header[3] - 1:
                    time.sleep(0.3)
                    os.write(master, b'V')
            open(os.path.join(a.folder, 'firmware.bin'), 'wb').write(firmware)
            say('*: hex upload, %d of %d blocks' % (len(firmware) // 128, header[3] if header else 0))
        else:
            say('ignored 0x%02X' % c)
finally:
    os.remove(link)
