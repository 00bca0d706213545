#!/usr/bin/env python3
"""Stand-in for the ultrasonic flow meter on the serial line. It listens as a Unix-domain stream
socket named PORT in the working folder (the serial port stand-in opens COMn there), sends a
type 96 report every second in active mode, and answers the program's commands from the values
it is given. Run: python3 stubs/meter.py [PORT] [--id N] [--version N] [--volume LITRES]
[--flow L_PER_H] [--temperature C] [--status N]"""
import argparse, os, select, signal, socket, sys, time


def bcd(value, size):
    """value as BCD, least significant byte first."""
    digits = '%0*d' % (2 * size, value)
    return bytes(int(digits[i:i + 2], 16) for i in range(0, 2 * size, 2))[::-1]


class Meter:
    def __init__(self, args):
        self.args = args
        self.reset()

    def reset(self):
        self.volume, self.flow = self.args.volume, self.args.flow
        self.temperature, self.status = self.args.temperature, self.args.status
        self.active, self.since = True, time.monotonic()

    def flowed(self):
        now = time.monotonic()
        self.volume += max(self.flow, 0) * (now - self.since) / 3600
        self.since = now

    def report(self, kind):
        self.flowed()
        flow = bcd(round(abs(self.flow) * 100), 4) + (b'\x80' if self.flow < 0 else b'\x00')
        volume = b'\x0a' + bcd(round(self.volume * 1000), 6)
        temperature = b'\x0d' + bcd(round(self.temperature * 100), 3) + self.status.to_bytes(2, 'little')
        head = bcd(self.args.id, 5) + bytes([self.args.version])
        body = {0x96: head + volume + b'\x0e' + bytes(6) + b'\x0b' + flow + b'\x0c' + bytes(2) + temperature,
                0x32: head + volume + b'\x0b' + flow + b'\x0c' + bytes(2) + temperature,
                0x64: volume + b'\x0b' + flow + temperature}[kind]
        frame = bytes([0x3c, kind]) + body
        return frame + bytes([sum(frame) & 0xff, 0x16])

    def command(self, frame, link):
        """Carries out one seven-byte command frame; a reply report is sent after the E5."""
        opcode, data = frame[3], frame[4]
        if frame[:3] != b'\xfe\xfe\x11' or frame[6] != 0x16 or frame[5] != (opcode + data) & 0xff:
            print(frame.hex(' '), '- bad frame, ignored', flush=True)
            return
        reply = None
        if opcode == 0x5a:
            self.flowed()
            self.volume, done = 0, 'volume cleared'
        elif opcode == 0x5c and data in (0, 1):
            self.active, done = data == 0, 'active mode' if data == 0 else 'passive mode'
        elif opcode == 0x5d:
            self.reset()
            done = 'reset'
        elif opcode == 0x5b and data in (0xcb, 0x0f):
            reply = self.report(0x32 if data == 0xcb else 0x64)
            done = 'read with ID' if data == 0xcb else 'read without ID'
        else:
            done = 'unknown command'
        print(frame.hex(' '), '-', done, flush=True)
        link.sendall(b'\xe5')
        if reply:
            time.sleep(0.2)
            link.sendall(reply)

    def serve(self, link):
        pending, due = b'', time.monotonic() + 1
        while True:
            if select.select([link], [], [], max(0, due - time.monotonic()))[0]:
                data = link.recv(256)
                if not data:
                    return
                pending += data
                while len(pending) >= 7:
                    start = pending.find(b'\xfe\xfe\x11')
                    if start < 0:
                        pending = pending[-2:]
                    elif len(pending) - start < 7:
                        pending = pending[start:]
                        break
                    else:
                        self.command(pending[start:start + 7], link)
                        pending = pending[start + 7:]
            if time.monotonic() >= due:
                due = time.monotonic() + 1
                if self.active:
                    link.sendall(self.report(0x96))


def main():
    parser = argparse.ArgumentParser(description='Flow meter stand-in on a Unix-domain socket.')
    parser.add_argument('port', nargs='?', default='COM3')
    parser.add_argument('--id', type=int, default=12345678)
    parser.add_argument('--version', type=int, default=1)
    parser.add_argument('--volume', type=float, default=0.0)
    parser.add_argument('--flow', type=float, default=12.5)
    parser.add_argument('--temperature', type=float, default=20.0)
    parser.add_argument('--status', type=int, default=0)
    meter = Meter(parser.parse_args())
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    if os.path.exists(meter.args.port):
        os.remove(meter.args.port)
    server = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
    server.bind(meter.args.port)
    server.listen(1)
    print('meter listening on', meter.args.port, flush=True)
    try:
        while True:
            link = server.accept()[0]
            print('program connected', flush=True)
            try:
                meter.serve(link)
            except OSError:
                pass
            link.close()
            print('program disconnected', flush=True)
    except KeyboardInterrupt:
        pass
    finally:
        server.close()
        os.remove(meter.args.port)


if __name__ == '__main__':
    main()
