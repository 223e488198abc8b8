#!/usr/bin/env python3
"""Stand-in for the wall keypad panel, a device that is not here.

It opens a pseudo-terminal, links its other end to PORT (the port name the program is given),
and answers the serial protocol as Loader, GetConfig and Status use it:
  ~~S<CR>   one status line naming each stored section and its size
  ~~>N<CR>  the load baud index; remembered, no answer
  x         clears everything stored
  a SOH..EOT download frame (DLE-escaped, CRC-16/XMODEM low byte first) whose header holds the
            length big-endian at offset 6 and the destination name at its end; the blocks that
            follow are stored under that name
  ~~GC, ~~GB, ~~GF, ~~GS<CR>  sends the stored configuration, bitmaps, fonts or splash back in
            frames of at most 512 bytes, or NAK when that section is not stored
Sections are kept in memory; NAME=FILE arguments preload them. NAK=N answers the Nth block of
each download with NAK once, as the panel does when a block arrives garbled.

usage: panel.py PORT [CONFIG=FILE] [BITMAP=FILE] [FONT=FILE] [SPLASH=FILE] [ROM=FILE] [NAK=N]
"""
import os
import pty
import select
import sys
import termios
import time
import tty

SOH, EOT, DLE, ACK, NAK = 0x01, 0x04, 0x10, 0x06, 0x15
NAMES = ('CONFIG', 'SPLASH', 'BITMAP', 'FONT', 'ROM')
GETS = {b'~~GC\r': 'CONFIG', b'~~GB\r': 'BITMAP', b'~~GF\r': 'FONT', b'~~GS\r': 'SPLASH'}
BLOCK = 512


def crc16(data):
    crc = 0
    for byte in data:
        crc ^= byte << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021 if crc & 0x8000 else crc << 1) & 0xFFFF
    return crc


def frame(payload):
    crc = crc16(payload)
    out = bytearray([SOH])
    for byte in payload + bytes([crc & 0xFF, crc >> 8]):
        if byte in (SOH, EOT, DLE):
            out.append(DLE)
        out.append(byte)
    out.append(EOT)
    return bytes(out)


class Panel:
    def __init__(self, port, sections, refused=0):
        self.master, self.slave = pty.openpty()
        tty.setraw(self.slave)
        if os.path.lexists(port):
            os.remove(port)
        os.symlink(os.ttyname(self.slave), port)
        self.sections = sections
        self.refused = refused
        self.load_baud_index = None
        self.pending = bytearray()

    def speed(self):
        return termios.tcgetattr(self.master)[4]

    def read(self, timeout):
        """Returns the bytes pending or next to come, or b'' when none come in time."""
        if not self.pending:
            ready, _, _ = select.select([self.master], [], [], timeout)
            if ready:
                self.pending += os.read(self.master, 4096)
        data, self.pending = bytes(self.pending), bytearray()
        return data

    def unread(self, data):
        self.pending[:0] = data

    def write(self, data):
        os.write(self.master, data)

    def switched(self, before):
        """Sends the one byte that follows a change of port settings, once the program has
        reopened the port with other settings, or after a pause where the settings stay."""
        deadline = time.time() + 1.0
        while self.speed() == before and time.time() < deadline:
            time.sleep(0.02)
        time.sleep(0.1)
        self.write(bytes([ACK]))

    def read_frame(self, timeout=10.0):
        """Returns the unescaped payload of the next frame and whether its CRC holds, or None."""
        payload, escape, started = bytearray(), False, False
        deadline = time.time() + timeout
        while time.time() < deadline:
            data = self.read(deadline - time.time())
            for i, byte in enumerate(data):
                if escape:
                    payload.append(byte)
                    escape = False
                elif byte == SOH:
                    payload, started = bytearray(), True
                elif byte == DLE and started:
                    escape = True
                elif byte == EOT and started:
                    self.unread(data[i + 1:])
                    body = bytes(payload[:-2])
                    good = len(payload) > 2 and crc16(body) == payload[-2] | payload[-1] << 8
                    return body, good
                elif started:
                    payload.append(byte)
        return None

    def download(self, header):
        name = next((n for n in NAMES if header.rstrip(b'\0').endswith(n.encode())), None)
        if name is None or len(header) < 10:
            self.write(bytes([NAK]))
            return
        length = int.from_bytes(header[6:10], 'big')
        before = self.speed()
        self.write(bytes([ACK]))
        self.switched(before)
        data = bytearray()
        received = 0
        while len(data) < length:
            got = self.read_frame()
            if got is None:
                return
            received += 1
            if got[1] and received != self.refused:
                data += got[0]
                if len(data) < length:
                    self.write(bytes([ACK]))
            else:
                self.write(bytes([NAK]))
        self.sections[name] = bytes(data[:length])
        before = self.speed()
        self.write(bytes([ACK]))
        self.switched(before)

    def upload(self, name):
        data = self.sections.get(name)
        if data is None:
            self.write(bytes([NAK]))
            return
        before = self.speed()
        self.write(bytes([ACK]))
        self.switched(before)
        before = self.speed()
        for start in range(0, len(data), BLOCK):
            self.write(frame(data[start:start + BLOCK]))
            reply = self.read(10.0)
            if not reply or reply[0] != ACK:
                return
            self.unread(reply[1:])
        self.switched(before)

    def status(self):
        held = ', '.join('%s %d bytes' % (n, len(self.sections[n])) for n in NAMES if n in self.sections)
        return ('Panel stand-in: ' + (held or 'empty') + '\n').encode()

    def serve(self):
        buffer = bytearray()
        while True:
            buffer += self.read(None)
            while buffer:
                if buffer[0] == SOH:
                    self.unread(bytes(buffer))
                    buffer = bytearray()
                    got = self.read_frame()
                    if got is not None and got[1]:
                        self.download(got[0])
                    elif got is not None:
                        self.write(bytes([NAK]))
                elif buffer.startswith(b'~~'):
                    end = buffer.find(b'\r')
                    if end < 0:
                        break
                    command, buffer = bytes(buffer[:end + 1]), buffer[end + 1:]
                    if command == b'~~S\r':
                        self.write(self.status())
                    elif command.startswith(b'~~>'):
                        self.load_baud_index = int(command[3:-1])
                    elif command in GETS:
                        self.upload(GETS[command])
                elif buffer == b'~':
                    break
                else:
                    if buffer[0] == ord('x'):
                        self.sections.clear()
                    del buffer[0]


def main(argv):
    if len(argv) < 2:
        sys.exit(__doc__)
    sections, refused = {}, 0
    for arg in argv[2:]:
        name, path = arg.split('=', 1)
        if name == 'NAK':
            refused = int(path)
            continue
        with open(path, 'rb') as f:
            sections[name] = f.read()
    Panel(argv[1], sections, refused).serve()


if __name__ == '__main__':
    main(sys.argv)
